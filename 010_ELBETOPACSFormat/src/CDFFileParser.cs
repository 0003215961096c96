/*
 * Reads a line-oriented format description into an in-memory object. LoadFile reads every line,
 * assigns the header values by position, builds eight FieldDefinition objects from indices 12 to
 * 19, and reads up to three 48-bit blocks of output, fixed and parity masks. It then joins the
 * blocks into OutputBitMask, FixedBitMask and ParityBitMask, which the rest of the code uses as
 * the single view of the whole format. Each FieldDefinition keeps a back reference to its parser
 * so that its BitCount can count its own tag letter in the combined output mask. Any failure is
 * wrapped in CdfException, passed to CdfException.HandleException and rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ELBETO.PACSFormat
{
    /// <summary>
    /// All fields are set only by LoadFile; an instance made with the parameterless constructor has
    /// null strings and arrays and zero numbers.
    /// </summary>
    public class CDFFileParser
    {
        /// <summary>
        /// Fixed number of field slots, tagged 'A' to 'H'. LoadFile always reads this many
        /// definition lines and this many parity lines per block, even when ActiveFieldsCount is
        /// smaller.
        /// </summary>
        public const int MaxFieldsCount = 8;
        private string _customerName;
        private DateTime _creationDate;
        private string _templateRevision;
        private uint _customerNumber;
        private int _activeFieldsCount;
        private string _cardNrField;
        private int _activeParityCount;
        private string _offset;
        private int _cardStyleFlag;
        private string _reserve11;
        /// <summary>
        /// Indexed by field tag minus 'A', so slot 0 belongs to tag 'A'; undefined slots still hold
        /// an object with IsDefined false.
        /// </summary>
        private FieldDefinition[] _fieldDefinition;
        /// <summary>
        /// Joined output mask of all blocks; each character is a field tag letter, or '.' when the
        /// bit belongs to no field.
        /// </summary>
        private string _outputBitMask;
        private string _fixedBitMask;
        /// <summary>
        /// One string per parity slot, each joining that slot's per-block masks in the same order
        /// as _outputBitMask.
        /// </summary>
        private string[] _parityBitMask;
        private string _outputBitMask48;
        /// <summary>
        /// Left null when the input has no second block, as the Ex144 fields are when there is no
        /// third block.
        /// </summary>
        private string _outputBitMaskEx96;
        private string _outputBitMaskEx144;
        private string _fixedBitMask48;
        private string _fixedBitMaskEx96;
        private string _fixedBitMaskEx144;
        private string[] _parityBitMask48;
        private string[] _parityBitMaskEx96;
        private string[] _parityBitMaskEx144;

        /// <summary>
        /// One field slot of the format, holding its label, value range, bit direction and encoding
        /// type.
        /// </summary>
        public class FieldDefinition
        {
            /// <summary>
            /// ClockAndData is an alias with the same value as CLK, so Enum.Parse accepts either
            /// name and both give the same value.
            /// </summary>
            public enum TType { BIN, BCD, HEX, MSD, MSH, MS1, CLK, ClockAndData = CLK };
            public enum TDirection { LSB, MSB };
            private bool _isDefined;
            /// <summary>
            /// Parent parser, read lazily by BitCount; it must have its output mask set before
            /// BitCount is first read.
            /// </summary>
            private CDFFileParser _pc3CustomerFormat;
            private int _index;
            private string _label;
            private UInt64 _minval;
            private UInt64 _maxval;
            private TDirection _direction;
            private TType _type;

            public int Index
            {
                get
                {
                    return _index;
                }
            }
            /// <summary>
            /// Index 0 gives 'A', 1 gives 'B' and so on up to 7 giving 'H'; GetFieldDefinition
            /// applies the inverse mapping.
            /// </summary>
            public char FieldTag
            {
                get
                {
                    int ascii = 65;
                    return (char)(ascii + _index);
                }
            }
            public bool IsDefined
            {
                get
                {
                    return _isDefined;
                }
                set
                {
                    _isDefined = value;
                }
            }
            public string Label
            {
                get
                {
                    return _label;
                }
            }
            public UInt64 Minval
            {
                get
                {
                    return _minval;
                }
            }
            public UInt64 Maxval
            {
                get
                {
                    return _maxval;
                }
            }
            public TDirection Direction
            {
                get
                {
                    return _direction;
                }
            }
            public TType Type
            {
                get
                {
                    return _type;
                }
            }
            public int BitCount
            {
                get
                {
                    // Counts how many characters of the parent's combined output mask equal
                    // FieldTag; e.g. a mask holding 'B' at 20 positions gives 20 for slot 1. The
                    // result is cached, so a later change to the mask is not seen.
                    if (_bitCount == -1)
                    {
                        _bitCount = 0;
                        char fieldTag = FieldTag;
                        for (int i = 0; i < _pc3CustomerFormat.OutputBitMask.Length; i++)
                        {
                            if (_pc3CustomerFormat.OutputBitMask[i] == fieldTag)
                                _bitCount++;
                        }
                    }
                    return _bitCount;
                }
            }

            // Count is used to determine how many bits are used to encode this format field.
            // -1: Not yet counted.
            private int _bitCount = -1;
            /// <summary>
            /// For a blank or whitespace-only line Init is not called, so _index stays 0 and _label
            /// stays null while IsDefined stays false.
            /// </summary>
            public FieldDefinition(CDFFileParser pc3CustomerFormat, int index, string definition)
            {
                _pc3CustomerFormat = pc3CustomerFormat;
                if (string.IsNullOrEmpty(definition.Trim()))
                    _isDefined = false;
                else
                {
                    // Expects at least five comma-separated parts, in the order label, minimum,
                    // maximum, direction, type. With fewer parts the indexing throws
                    // IndexOutOfRangeException, which LoadFile wraps.
                    string[] fields = definition.Split(',');
                    Init(index, fields[0], fields[1], fields[2], fields[3], fields[4]);
                }
            }

            public FieldDefinition(CDFFileParser pc3CustomerFormat, int index, string label, string minval, string maxval, string direction, string type)
            {
                _pc3CustomerFormat = pc3CustomerFormat;
                Init(index, label, minval, maxval, direction, type);
            }

            /// <summary>
            /// An empty label marks the slot undefined and skips parsing of all other parts, so
            /// their text is never checked.
            /// </summary>
            protected void Init(int index, string label, string minval, string maxval, string direction, string type)
            {
                _index = index;
                if (string.IsNullOrEmpty(label))
                {
                    _isDefined = false;
                    _label = "";
                }
                else
                {
                    // Enum.Parse without the ignoreCase flag is case-sensitive, so the text must
                    // match an enum name exactly, such as "BCD" or "MSB"; any other text throws
                    // ArgumentException.
                    _type = (TType)Enum.Parse(typeof(TType), type);
                    _direction = (TDirection)Enum.Parse(typeof(TDirection), direction);
                    _label = label;
                    // Parsed through decimal so that text like "10.0" is accepted. The cast to
                    // UInt64 drops any fraction and throws OverflowException for -1 or less.
                    _minval = (UInt64)(decimal.Parse(minval));
                    if (_type != TType.MSH)
                    {
                        // Math.Min caps values above UInt64.MaxValue before the cast, so a maximum
                        // written with 25 digits becomes UInt64.MaxValue instead of overflowing.
                        _maxval = (UInt64)Math.Min(UInt64.MaxValue, decimal.Parse(maxval));
                    }
                    else
                    {
                        // For MSH fields the maximum is hex text rather than decimal; e.g. "FFFF"
                        // becomes the bytes FF FF and then 65535 in either byte order.
                        byte[] bytes = PACSHelper.HexStringToByteArray(maxval);
                        if (bytes.Length > 8)
                        {
                            List<byte> list = new List<byte>(bytes);
                            // Keeps exactly eight bytes. For MSB the leading extra bytes are
                            // dropped, otherwise the bytes after the eighth; e.g. 10 bytes under
                            // MSB keep bytes 2 to 9.
                            list.RemoveRange(_direction == TDirection.MSB ? 0 : 8, list.Count - 8);
                            bytes = list.ToArray();
                        }

                        // HEX numbers may exceed 64 bits. The EFI file only reserves 64 bits to store this number so if
                        //  it overflows UInt64.MaxValue, we can use UInt64.MaxValue since it's unknown how this number
                        //  would be represented beyond 64 bits anyway.
                        UInt64 res = HexConverter.ToUInt64(bytes, 0, bytes.Length,
                            _direction == TDirection.MSB ? ByteOrdering.BigEndian : ByteOrdering.LittleEndian);

                        if (res < UInt64.MaxValue)
                        {
                            _maxval = res;
                        }
                        else
                        {
                            _maxval = UInt64.MaxValue;
                        }
                    }
                    _isDefined = true;
                }
            }
        }

        public string CustomerName
        {
            get
            {
                return _customerName;
            }
        }

        public DateTime CreationDate
        {
            get
            {
                return _creationDate;
            }
        }

        public string TemplateRevision
        {
            get
            {
                return _templateRevision;
            }
        }

        // Not a PACS customer number. This is used by PACS to verify the
        // PACS file and code values to which it can apply.
        public uint CustomerNumber
        {
            get
            {
                return _customerNumber;
            }
        }

        public int ActiveFieldsCount
        {
            get
            {
                return _activeFieldsCount;
            }
        }

        public string CardNrField
        {
            get
            {
                return _cardNrField;
            }
        }

        public int ActiveParityCount
        {
            get
            {
                return _activeParityCount;
            }
        }

        // The total number of bits used in this format
        public int BitCount
        {
            get
            {
                // Counts positions where the output mask or the fixed mask is not '.'. The two
                // masks are indexed together, so the fixed mask must be at least as long as the
                // output mask; e.g. output "..AAAA" with fixed "1....." gives 5.
                int count = 0;
                for (int i = 0; i < _outputBitMask.Length; i++)
                {
                    if (_outputBitMask[i] != '.' || _fixedBitMask[i] != '.')
                        count++;
                }
                return count;
            }
        }

        // The number of bytes needed to hold all bits being used to transmit this format.
        // cdfParser.BitCount / 8 plus 1 if there are bits that were not evenly divisible by 8 therefore using 1 extra byte.
        public int ByteLength
        {
            get
            {
                int bits = BitCount;
                // Rounds up to whole bytes: 26 bits give 3 full bytes plus 1 for the 2 remaining
                // bits, so 4; 48 bits give exactly 6.
                return (bits / 8) + ((bits % 8 == 0) ? 0 : 1);
            }
        }

        // two nibbles = 1 byte, so GetNibbleLen() = GetByteLen() * 2
        public int NibbleLength
        {
            get
            {
                return ByteLength * 2;
            }
        }

        public string Offset
        {
            get
            {
                return _offset;
            }
        }

        public int CardStyleFlag
        {
            get
            {
                return _cardStyleFlag;
            }
        }

        public string Reserve11
        {
            get
            {
                return _reserve11;
            }
        }

        public FieldDefinition[] FieldsDefinition
        {
            get
            {
                return _fieldDefinition;
            }
        }

        public FieldDefinition GetFieldDefinition(char fieldTag)
        {
            // Inverse of FieldDefinition.FieldTag: 'A' maps to slot 0 and 'H' to slot 7.
            int ascii = 65;
            int tagCode = (int)fieldTag;
            int i = tagCode - ascii;

            // Lower-case letters and any character outside 'A' to 'H' fall outside the array. If
            // HandleException returns, the caller gets null and must check it before use.
            if (i >= 0 && i < _fieldDefinition.Length)
                return _fieldDefinition[i];
            else
            {
                CdfException ex = new CdfException("Invalid field tag", CdfExceptionType.Error);
                ex.Data["Tag"] = fieldTag;
                CdfException.HandleException(ex);
                return null;
            }
        }

        public string OutputBitMask
        {
            get
            {
                return _outputBitMask;
            }
        }

        public string FixedBitMask
        {
            get
            {
                return _fixedBitMask;
            }
        }

        public string[] ParityBitMask
        {
            get
            {
                return _parityBitMask;
            }
        }

        public string OutputBitMask48
        {
            get
            {
                return _outputBitMask48;
            }
        }

        public string FixedBitMask48
        {
            get
            {
                return _fixedBitMask48;
            }
        }

        public string[] ParityBitMask48
        {
            get
            {
                return _parityBitMask48;
            }
        }

        public string OutputBitMaskEx96
        {
            get
            {
                return _outputBitMaskEx96;
            }
        }

        public string FixedBitMaskEx96
        {
            get
            {
                return _fixedBitMaskEx96;
            }
        }

        public string[] ParityBitMaskEx96
        {
            get
            {
                return _parityBitMaskEx96;
            }
        }

        public string OutputBitMaskEx144
        {
            get
            {
                return _outputBitMaskEx144;
            }
        }

        public string FixedBitMaskEx144
        {
            get
            {
                return _fixedBitMaskEx144;
            }
        }

        public string[] ParityBitMaskEx144
        {
            get
            {
                return _parityBitMaskEx144;
            }
        }

        /// <summary>
        /// Opens the file and hands the stream to the stream overload; the using block disposes the
        /// file when that overload returns or throws.
        /// </summary>
        public static CDFFileParser LoadFile(string cdfFilename)
        {
            try
            {
                using (FileStream stream = File.OpenRead(cdfFilename))
                {
                    return LoadFile(stream);
                }
            }
            catch (Exception ex)
            {
                // Every failure is wrapped here, including a CdfException already raised by the
                // stream overload, with the file name in Data["Filename"]; HandleException
                // therefore runs once per level.
                CdfException ex2 = new CdfException("Error while reading CDF file.", 
                    CdfExceptionType.Error, ex);
                ex2.Data["Filename"] = cdfFilename;
                CdfException.HandleException(ex2);
                throw ex2;
            }
        }

        /// <summary>
        /// The format is positional: each value is one whole line, read without trimming, and its
        /// meaning depends only on its index.
        /// </summary>
        public static CDFFileParser LoadFile(Stream stream)
        {
            try
            {
                // Disposing the StreamReader also closes the stream it was given, so the caller's
                // stream cannot be read after this returns.
                using (StreamReader sr = new StreamReader(stream))
                {
                    // Read all lines from data
                    List<string> dataList = new List<string>();
                    while (!sr.EndOfStream)
                    {
                        dataList.Add(sr.ReadLine());
                    }
                    string[] data = dataList.ToArray();

                    CDFFileParser cdfParser = new CDFFileParser();
                    cdfParser._customerName = data[0];
                    // Indices 1 to 3 hold month, day and year. The year is an offset from 1900, so
                    // "99" gives 1999 and "105" gives 2005; an invalid date makes the DateTime
                    // constructor throw.
                    int month = int.Parse(data[1]);
                    int day = int.Parse(data[2]);
                    int year = 1900 + int.Parse(data[3]);
                    cdfParser._creationDate = new DateTime(year, month, day);
                    cdfParser._templateRevision = data[4];
                    cdfParser._customerNumber = uint.Parse(data[5]);
                    cdfParser._activeFieldsCount = int.Parse(data[6]);
                    cdfParser._cardNrField = data[7];
                    cdfParser._activeParityCount = int.Parse(data[8]);
                    cdfParser._offset = data[9];
                    cdfParser._cardStyleFlag = int.Parse(data[10]);
                    cdfParser._reserve11 = data[11];

                    // The eight definition lines follow the header at indices 12 to 19, and the
                    // first block takes indices 20 to 29, so a valid input has at least 30 lines.
                    cdfParser._fieldDefinition = new FieldDefinition[MaxFieldsCount];
                    for (int i = 0; i < MaxFieldsCount; i++)
                        cdfParser._fieldDefinition[i] = new FieldDefinition(cdfParser, i, data[i + 12]);

                    // First 48 bits
                    cdfParser._outputBitMask48 = data[20];
                    cdfParser._fixedBitMask48 = data[21];
                    cdfParser._parityBitMask48 = new string[MaxFieldsCount];
                    for (int i = 0; i < MaxFieldsCount; i++)
                        cdfParser._parityBitMask48[i] = data[i + 22];

                    // Ex: Second 48 bits. Only included for customers with formats greater than 48 bits.
                    if (data.Length > 30)
                    {
                        cdfParser._outputBitMaskEx96 = data[30];
                        cdfParser._fixedBitMaskEx96 = data[31];
                        cdfParser._parityBitMaskEx96 = new string[MaxFieldsCount];
                        for (int i = 0; i < MaxFieldsCount; i++)
                            cdfParser._parityBitMaskEx96[i] = data[i + 32];
                    }

                    // Ex2: Third 48 bits. Only included for customers with formats greater than 96 bits.
                    if (data.Length > 40)
                    {
                        cdfParser._outputBitMaskEx144 = data[40];
                        cdfParser._fixedBitMaskEx144 = data[41];
                        cdfParser._parityBitMaskEx144 = new string[MaxFieldsCount];
                        for (int i = 0; i < MaxFieldsCount; i++)
                            cdfParser._parityBitMaskEx144[i] = data[i + 42];
                    }

                    // Consolidated output, fixed, and parity mask info into arrays that can be used easily by outside classes. 
                    // These arrays represent all 48-144 bits of the PACS format.
                    cdfParser._outputBitMask = cdfParser._outputBitMask48 + cdfParser._outputBitMaskEx96 + cdfParser._outputBitMaskEx144;
                    cdfParser._fixedBitMask = cdfParser._fixedBitMask48 + cdfParser._fixedBitMaskEx96 + cdfParser._fixedBitMaskEx144;
                    // One joined string per parity slot, always MaxFieldsCount of them, matching
                    // the first block's array.
                    cdfParser._parityBitMask = new string[cdfParser._parityBitMask48.Length];

                    for (int i = 0; i < cdfParser._parityBitMask.Length; i++)
                    {
                        cdfParser._parityBitMask[i] = cdfParser._parityBitMask48[i];
                        // Null checks let the same loop handle inputs with one, two or three
                        // blocks.
                        if (cdfParser._parityBitMaskEx96 != null && cdfParser._parityBitMaskEx96[i] != null)
                            cdfParser._parityBitMask[i] += cdfParser._parityBitMaskEx96[i];
                        if (cdfParser._parityBitMaskEx144 != null && cdfParser._parityBitMaskEx144[i] != null)
                            cdfParser._parityBitMask[i] += cdfParser._parityBitMaskEx144[i];
                    }
                    return cdfParser;
                }
            }
            catch (Exception ex)
            {
                CdfException ex2 = new CdfException("Error parsing format file.", CdfExceptionType.Error, ex);
                CdfException.HandleException(ex2);
                throw ex2;
            }
        }
    }
}
