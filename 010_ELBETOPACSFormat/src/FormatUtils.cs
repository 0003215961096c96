/*
 * Connects encrypted format files, card data and field values. GetFormatInfo decrypts format file
 * bytes and passes them to CDFFileParser.LoadFile; GetFormatFieldInfo turns the parsed field
 * definitions into FormatParameter entries; ParseFormatDataBytes extracts each field's value from
 * raw card bits through the output mask; GeneratePACBits hands the reverse direction to
 * CdfBasedPacsGenerator. GenerateProxPacsWriteByteString pads bits, writes the customer number
 * into the first seven and returns hex text. Most public methods catch exceptions and report
 * through an out errorMsg, returning null or an empty result instead of throwing, so callers must
 * check both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ELBETO.PACSFormat
{
    public class FormatUtils
    {
        private const int MAX_SHORT_FORMAT_PACS_BITS = 44;
        //actually 48 bit, but first 4 bits used for customer id in 48 bit prox format. Must strip this off.
        private const int MAX_LONG_FORMAT_PACS_BITS = 92; //96 bits - 4 bits prox customer id
        
        /// <summary>
        /// Number of leading prox bits that are overwritten with the customer number, most
        /// significant bit first.
        /// </summary>
        private const int PROX_CUSTOMER_CODE_LEN = 7;

        /// <summary>
        /// Fixed key used by GetFormatInfo for every decryption.
        /// </summary>
        private static byte[] _tripleDesKey = PACSHelper.HexStringToByteArray("00000000000000000000000000000000");

        /// <summary>
        /// On any failure this returns null, with errorMsg holding the exception message followed
        /// by the inner exception's message when there is one; for parse errors the inner message
        /// is the original cause.
        /// </summary>
        public static CDFFileParser GetFormatInfo(byte[] encryptedFileBytes, out string errorMsg)
        {
            try
            {
                errorMsg = string.Empty;
                byte[] pc3CustomerFormat_Dec = PACSHelper.DesDecrypt(_tripleDesKey, encryptedFileBytes, encryptedFileBytes.Length, true);
                //Trim any zeros from the decrypted data
                int zeros = 0;
                for (int i = pc3CustomerFormat_Dec.Length - 1; i >= 0; i--)
                {
                    if (pc3CustomerFormat_Dec[i] == 0)
                    {
                        zeros++;
                    }
                    else
                    {
                        break;
                    }
                }
                Array.Resize(ref pc3CustomerFormat_Dec, pc3CustomerFormat_Dec.Length - zeros);

                using (MemoryStream tmStream = new MemoryStream(pc3CustomerFormat_Dec))
                {
                    return CDFFileParser.LoadFile(tmStream);
                }                
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                if (ex.InnerException != null)
                {
                    errorMsg += Environment.NewLine + ex.InnerException.Message;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Builds one FormatParameter per defined slot in slot order and skips undefined slots; a
        /// null parser yields an empty list, not null.
        /// </summary>
        public static List<FormatParameter> GetFormatFieldInfo(CDFFileParser formatParser, out string errorMsg)
        {
            try
            {
                errorMsg = string.Empty;


                List<FormatParameter> formatFields = new List<FormatParameter>();

                if (formatParser != null)
                {
                    foreach (CDFFileParser.FieldDefinition cfdField in formatParser.FieldsDefinition)
                    {
                        if (cfdField.IsDefined)
                        {
                            List<AutoNumberSequence> ansList = new List<AutoNumberSequence>();
                            AutoNumberSequence ansSeq = new AutoNumberSequence();
                            // The start number is 1 when 1 lies within [Minval, Maxval], otherwise
                            // Minval; e.g. range 0..999 starts at 1, and range 100..999 starts at
                            // 100.
                            ansSeq.StartNumber = (cfdField.Minval <= 1u && cfdField.Maxval >= 1u ) ? 1u : cfdField.Minval;
                            ansSeq.EndNumber = cfdField.Maxval;
                            ansList.Add(ansSeq);
                            // Only the first character of CardNrField is compared with the tag, so
                            // that line must begin with the card number field's letter. An empty
                            // CardNrField throws IndexOutOfRangeException, which the catch turns
                            // into a null result.
                            bool isCardNr = cfdField.FieldTag == formatParser.CardNrField[0];
                            formatFields.Add(new FormatParameter(cfdField.Label, // Name
                                                                cfdField.Label, // DisplayName
                                                                (isCardNr !=  true) ?
                                                                    FormatParamType.NonCardIdList :
                                                                    FormatParamType.CardId,
                                                                    (cfdField.Minval <=1u && cfdField.Maxval >= 1u ) ? 1ul : cfdField.Minval,
                                                                cfdField.Minval, // Minimum value
                                                                cfdField.Maxval, // Maximum value
                                                                1u, // Step value
                                                                ansList, // For card 1 - n
                                                                isCardNr, // Changeable if first card (card 1)
                                                                isCardNr)); // Auto increment if card nr
                        }
                    }
                }
                return formatFields;
            }
            catch(Exception ex)
            {
                errorMsg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The bits are packed into bytes first, so they are padded to whole bytes and then aligned
        /// to the mask again by ParseFormatDataBytes.
        /// </summary>
        public static IDictionary<string, UInt64> ParseFormatDataBits(bool[] formatBits, CDFFileParser cdfParser, out string errorMsg)
        {
            return ParseFormatDataBytes(HexConverter.GetBytes(formatBits), cdfParser, out errorMsg);
        }

        public static IDictionary<string, UInt64> ParseFormatDataBytes(byte[] formatData, CDFFileParser formatParser, out string errorMsg)
        {
            // Bits are right-aligned to the combined output mask, and each defined field collects
            // the bits carrying its tag. Parity masks are then examined, and a failed CRC throws.
            // On any exception the result is an empty SortedList rather than null, with errorMsg
            // set.
            try
            {
                errorMsg = string.Empty;
                
                // Convert formatData to boolean array where each boolean represents a bit value.
                List<bool> bits = new List<bool>(HexConverter.ToBitArray(formatData));

                // Each field has a corresponding tag in the output mask ('A'-'H') used to read each bit and its order.
                // '.' = Not a part of this format (Empty)

                if (formatParser.CustomerNumber == 74 && formatParser.GetFieldDefinition('A').Type == CDFFileParser.FieldDefinition.TType.CLK)
                {
                    int startIdx = 0;
                    bool[] crData = new bool[37];

                    // Skips zero bits before the first set bit; if no bit is set, startIdx stays 0
                    // and the start check below fails.
                    for (int i = 0; i < bits.Count; i++)
                    {
                        if (bits[i])
                        {
                            startIdx = i;
                            break;
                        }
                    }

                    // Requires the six bits from startIdx to read 1,1,1,0,1,0; those six bits and
                    // every bit before them are then removed.
                    if (bits[startIdx + 1] && bits[startIdx + 2] && !bits[startIdx + 3] && bits[startIdx + 4] && !bits[startIdx + 5])
                    {

                        bits.RemoveRange(0, startIdx + 6);
                    }
                    else
                    {
                        errorMsg = "Error decoding Clock and Data format: Start character 'B' missing or parity bit incorrect in bits 1-5.";
                        return null;
                    }

                    // Requires the bits 13 to 9 places from the end to be set, then removes the
                    // five bits that start 12 places from the end.
                    if (bits[bits.Count - 13] && bits[bits.Count - 12] && bits[bits.Count - 11] && bits[bits.Count - 10] && bits[bits.Count - 9])
                    {
                        bits.RemoveRange(bits.Count - 12, 5);
                    }
                    else
                    {
                        errorMsg = "Error decoding Clock and Data format: End character 'F' missing or parity bit incorrect.";
                        return null;
                    }

                    // Bit 0 is always set, and the nine groups below fill four bits each from
                    // index 1, so indices 1 to 36 complete the 37-bit array.
                    crData[0] = true;

                    // Each pass reads one five-bit character: four data bits with the lowest bit
                    // first, then a parity bit. The first eight characters must have an odd number
                    // of ones across all five bits; e.g. data 1,0,0,0 needs parity 0.
                    for (int i = 0; i < 9; i++)
                    {
                        byte value = 0;
                        byte lrc = 4;
                        int count = 0;
                        bool[] data = new bool[4];

                        // convert 5 bit values to value or LRC
                        for (int j = 0; j < 4; j++)
                        {
                            data[j] = bits[(i * 5) + j];

                            value |= (byte)((data[j] ? 1 : 0) << j);
                            count += data[j] ? 1 : 0;

                        }

                        lrc ^= value;

                        // check parity or lrc
                        if (i < 8)
                        {
                            if (((count % 2) == 0) && !bits[(i * 5) + 4] || ((count % 2) != 0) && bits[(i * 5) + 4])
                            {
                                errorMsg = string.Format("Error decoding Clock and Data format: parity bit check failed on nibble {0}.", i);
                                return null;
                            }
                        }
                        else
                        {
                            if (((lrc % 2) == 0) && bits[i * 5] || ((lrc % 2) != 0) && !bits[i * 5])
                            {
                                errorMsg = string.Format("Error decoding Clock and Data format: parity bit check failed on LRC.");
                                return null;
                            }

                        }

                        // Reverses the four data bits so the highest bit comes first; a character
                        // read as 1,0,0,0 (value 1) is stored as 0,0,0,1.
                        data = Enumerable.Reverse(data).ToArray();
                        data.CopyTo(crData, i * 4 + 1);

                    }

                    string str = HexConverter.ToString(HexConverter.GetBytes(crData));

                    Console.WriteLine(str);

                    // The rebuilt array replaces the card bits, so the rest of the method applies
                    // the mask to it.
                    bits.Clear();
                    bits.AddRange(crData);
                }
                
                // Add more bits at beginning if it's too short
                if(formatParser.OutputBitMask.Length > bits.Count)
                {
                    for(int i = formatParser.OutputBitMask.Length - bits.Count; i > 0; i--)
                    {
                        bits.Insert(0, false);
                    }
                }
                // Strip bits from beginning if it's too long
                else if(bits.Count > formatParser.OutputBitMask.Length)
                {
                    bits.RemoveRange(0, bits.Count - formatParser.OutputBitMask.Length);
                }

                // Keyed by field label, so two defined fields sharing a label make Add throw,
                // which the catch reports as an empty result.
                SortedList<string, UInt64> parsedBits = new SortedList<string, UInt64>(formatParser.FieldsDefinition.Length);


                // Perform the actual mask on the passed formatData field
                // Loop through tag A-H and convert values from boolean array to a UInt64
                foreach (CDFFileParser.FieldDefinition fd in formatParser.FieldsDefinition)
                {
                    if(fd.IsDefined)
                    {
                        char tag = (char)(65 + fd.Index);
                        List<bool> fdBits = new List<bool>(8);
                        // Bits are taken in mask order from left to right, so a field whose tag
                        // letters are not adjacent is still read as one value.
                        for (int j = 0; j < bits.Count && j < formatParser.OutputBitMask.Length; j++)
                        {
                            if(formatParser.OutputBitMask[j] == tag)
                            {
                                fdBits.Add(bits[j]);
                            }
                        }
                        // Only 64 bits fit a UInt64: MSB fields keep the last 64 bits collected,
                        // other fields keep the first 64.
                        if(fdBits.Count > 64)
                        {
                            fdBits.RemoveRange(fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB ? 0 : 64, fdBits.Count - 64);
                        }

                        // CLK fields are decoded like BCD. HEX, MSH and MS1 fall to the default
                        // case and throw, which the catch turns into an empty result.
                        switch(fd.Type)
                        {
                            // Interpret bit formatData as Binary Coded Digits
                            case CDFFileParser.FieldDefinition.TType.CLK:
                            case CDFFileParser.FieldDefinition.TType.BCD:
                                parsedBits.Add(fd.Label,
                                    CalculateBCDFormatBits(fdBits, fd));
                            break;
                            case CDFFileParser.FieldDefinition.TType.MSD:
                                parsedBits.Add(fd.Label,
                                    CalculateMSDFormatBits(fdBits, fd));
                            break;
                            // Interpret bit formatData as Binary
                            case CDFFileParser.FieldDefinition.TType.BIN:
                                // Plain binary; MSB treats the first collected bit as the most
                                // significant one.
                                parsedBits.Add(fd.Label,
                                    BitConverterEx.ToInt64(fdBits, (fd.Direction == CDFFileParser.FieldDefinition.TDirection.MSB) ?
                                    BitOrdering.BigEndian : BitOrdering.LittleEndian));
                            break;
                            default:
                            throw new Exception(string.Format("Unsupported format type {0}", fd.Type.ToString()));
                        }
                    }
                }
                // Loop through the active parity masks
                for (int i = 0; i < formatParser.ActiveParityCount; i++)
                {
                    string parityMask = formatParser.ParityBitMask[i];
                    // Control bits (matched against x value passed in and calculated by card library)
                    List<bool> controlBits = new List<bool>(4);
                    // Numeric bits (calculated by card library and checked against passed in numeric/control bits)
                    List<bool> calcBits = new List<bool>(4);
                    char[] tags = parityMask.ToArray();
                    for (int j = 0; j < tags.Length; j++)
                    {
                        switch(tags[j])
                        {
                            // Ignored Bit
                            case '.':
                                break;
                            // Control bit
                            case 'C':
                            case 'c':
                                controlBits.Add(bits[j]);
                                break;
                            // Calculated numeric parity bit
                            case 'X':
                            case 'x':
                                calcBits.Add(bits[j]);
                                break;
                            // This should never happen
                            default:
                                break;
                        }
                    }
                    // This is the only kind right now that requires a dynamic calculation-type done on the
                    //  control bits.
                    if(calcBits.Count > 0)
                    {
                        if(controlBits.Count > 0)
                        {
                            byte[] result = BitConverterEx.ToBytes(calcBits.ToArray(), 0, calcBits.Count);
                            // calc CRC
                            if(result.Length == 15)
                            {
                                // Starts from a fixed seed, feeds bytes 3 to 14 and then bytes 0
                                // to 2, and compares the result with the first eight C bits read
                                // most significant first.
                                byte calcCrc = 89;
                                for(byte l = 3; l < 15; l++)
                                    calcCrc = CalcCRC(calcCrc, result[l]);
                                for(byte l = 0; l < 3; l++)
                                    calcCrc = CalcCRC(calcCrc, result[l]);
                                // Check calaculated against controlled value
                                if(calcCrc != BitConverterEx.ToByte(controlBits, 0, 8, BitOrdering.BigEndian))
                                {
                                    throw new InvalidDataException("CRC check failed.");
                                }
                            }
                        }
                    }
                }
                return parsedBits;
            }
            catch (Exception ex)
            {
                errorMsg = "Error parsing format data.";
                if (ex.InnerException != null)
                {
                    errorMsg += Environment.NewLine + ex.InnerException.Message;
                }
                return new SortedList<string, UInt64>(0);
            }
        }
        public static bool[] GenerateFormatData(Format format, CDFFileParser formatParser)
        {
            // The position of each value in this list becomes the index passed to AddValue, so
            // FormatParams order decides which value goes where.
            List<UInt64> formatParamValues = new List<UInt64>(format.FormatParams.Count);
            // Justification: xml value types might not match in the parser thus the serialization of the values could be an int.
            foreach (FormatParameter fp in format.FormatParams)
            {
                // Convert.ToUInt64 accepts any convertible number or numeric string; a negative or
                // non-numeric value throws, and this method does not catch it.
                formatParamValues.Add(Convert.ToUInt64(fp.CurrentValue));
            }

            return GeneratePACBits(formatParser, formatParamValues);
        }

        public static bool[] GeneratePACBits(CDFFileParser formatParser, List<UInt64> formatParamValues)
        {
            // Returns an empty array when the parser is null, when the list is null or empty, or
            // when the generator throws; callers cannot tell these cases apart.
            if (formatParser != null && formatParamValues != null && formatParamValues.Count > 0)
            {
                try
                {
                    CdfBasedPacsGenerator cdfGen = new CdfBasedPacsGenerator(formatParser);
                    for (int i = 0; i < formatParamValues.Count; i++)
                        cdfGen.AddValue(i, formatParamValues[i]);
                    return cdfGen.GetProgrammingData();
                }
                catch (Exception)
                {
                }
            }
            return new bool[] { };
        }

        /// <summary>
        /// Changes the caller's formatBits list in place: it is padded at the front and its first
        /// seven bits are overwritten. A null parse result is rethrown as InvalidDataException
        /// carrying errorMsg.
        /// </summary>
        public static string GenerateProxPacsWriteByteString(byte[] efiFileBytes, List<bool> formatBits, out string errorMsg)
        {
            CDFFileParser cdfFileParser = GetFormatInfo(efiFileBytes, out errorMsg);
            if (cdfFileParser == null)
            {
                throw new InvalidDataException(errorMsg);
            }
            uint customerNum = cdfFileParser.CustomerNumber;
            int formatBitsCnt = formatBits.Count;

            // Formats of up to 37 bits are padded to 44 bits and longer ones to 92; a list already
            // at or above the target keeps its length.
            int MAX_PACS_BITS = formatBits.Count <= 37 ? 
                MAX_SHORT_FORMAT_PACS_BITS : MAX_LONG_FORMAT_PACS_BITS;

            //Add 0s to front of psuedo bit array until resulting array = MAX_PACS_BITS
            for (int i = formatBits.Count; i < MAX_PACS_BITS; i++)
            {
                formatBits.Insert(0, false);
            }
            //The first 7 bits are the customer number, i is 0 - 6
            for (int i = 0; i < PROX_CUSTOMER_CODE_LEN; i++)
            {
                // Bit i takes customer number bit 6 - i, most significant first; e.g. customer
                // number 5 (0000101) sets bits 4 and 6 and clears the others. Bits above the
                // seventh are not written.
                formatBits[i] = (((customerNum >> (PROX_CUSTOMER_CODE_LEN - 1) - i) & 1u) == 1u);
            }

            if (cdfFileParser.CustomerNumber == 1) //Customer number == 1 is 54 hex prox only
            {
                // Sets a marker bit just before the original data; e.g. 26 original bits end up at
                // 18 to 43, so index 44 - 27 = 17 is set.
                if (formatBitsCnt < MAX_SHORT_FORMAT_PACS_BITS)
                {
                    formatBits[(MAX_SHORT_FORMAT_PACS_BITS - (formatBitsCnt + 1))] = true;
                }
            }
            else if(cdfFileParser.CustomerNumber == 75) 
            {
                // The marker goes in the first bit after the customer code, whatever the data
                // length.
                formatBits[7] = true;
            }
            else if (cdfFileParser.CustomerNumber == 79)
            {
                // Same marker rule against the 92-bit length; e.g. 40 bits padded to 92 set index
                // 51. The second test skips the marker when the list was padded only to 44 bits.
                if (formatBitsCnt < MAX_LONG_FORMAT_PACS_BITS && formatBits.Count > ( MAX_LONG_FORMAT_PACS_BITS - formatBitsCnt))
                {
                    formatBits[MAX_LONG_FORMAT_PACS_BITS - (formatBitsCnt + 1)] = true;
                }
            }

            // Bits are right-aligned into bytes, so the last bit becomes the lowest bit of the
            // last byte.
            byte[] writeBytes = PACSHelper.BoolArrayToByteArray(formatBits.ToArray());
            StringBuilder writeByteString = new StringBuilder(HexConverter.ToString(writeBytes));
            // Text between 12 and 22 characters long is cut to its last 11, and text longer than
            // 23 to its last 23; lengths of 11 or less, or exactly 23, are kept.
            if (writeByteString.Length > 11 && writeByteString.Length < 23)
            {
                writeByteString.Remove(0, writeByteString.Length - 11);
            }
            else if (writeByteString.Length > 23)
            {
                writeByteString.Remove(0, writeByteString.Length - 23);
            }

            return writeByteString.ToString();
        }

        #region CRC Calculator
        /// <summary>
        /// One CRC step: XOR the data byte in, then rotate left by one bit, so the top bit moves
        /// into bit 0. E.g. 0x80 with data 0x00 gives 0x01, and 0x41 with 0x00 gives 0x82.
        /// </summary>
        internal static byte CalcCRC(byte crcBytes, byte data)
        {
            crcBytes ^= data;
            crcBytes = (byte)(((crcBytes & 0x80) != 0) ? (crcBytes << 1 | 1) : (crcBytes << 1));
            return crcBytes;
        }
        #endregion

        #region Calculate PACS Bits Helper methods

        /// <summary>
        /// Decodes decimal digits of five bits each, four data bits then one parity bit, combining
        /// them most significant digit first. A bit count that is not a multiple of 5 throws.
        /// </summary>
        private static UInt64 CalculateMSDFormatBits(List<bool> formatBits, CDFFileParser.FieldDefinition fd)
        {
            // Check for valid formatData (Must be a multiple of 5)
            if (formatBits.Count % 5 != 0)
            {
                throw new Exception("MSB-MSD Encoding is not a multiple of 5.");
            }

            string formatLabel = fd.Label;
            BitOrdering bo = (fd.Direction == CDFFileParser.FieldDefinition.TDirection.LSB) ? BitOrdering.LittleEndian : BitOrdering.BigEndian;
            UInt64 value = 0;

            // Each number is 4 digits + 1 parity bit or 5 bits
            byte charValCount = (byte)(formatBits.Count / 5);
            int k = 0;
            for (byte j = 0; j < charValCount; j++)
            {
                k = j * 5;
                int count = 0;
                byte eachBCDVal = 0;
                for (byte i = 0; i < 4; i++)
                {
                    count += formatBits[k] ? 1 : 0;
                    if (formatBits[k])
                    {
                        // For MSB the first bit read becomes the digit's lowest bit; for LSB it
                        // becomes the highest.
                        if (bo == BitOrdering.BigEndian)
                        {
                            eachBCDVal |= (byte)(1 << (i));
                        }
                        else
                        {
                            eachBCDVal |= (byte)(1 << ((3) - i));
                        }
                    }
                    k++;
                }
                // Check the parity bit
                if ((count % 2 == 0) && !formatBits[k] || ((count % 2) == 1 && formatBits[k]))
                {
                    throw new Exception(string.Format("Parity check failed for format field {0}", formatLabel));
                }
                // Weights digit j by 10 to the power of the number of digits after it; e.g. digits
                // 4 then 2 give 4*10 + 2*1 = 42.
                value += eachBCDVal * (ulong)Math.Pow(10, charValCount - (j + 1));
            }
            return value;
        }
        private static UInt64 CalculateBCDFormatBits(List<bool> formatBits, CDFFileParser.FieldDefinition fd)
        {
            // Four bits per digit and no parity bit; e.g. bits 0100 0010 under MSB give digits 4
            // and 2, so 42. A bit count that is not a multiple of 4 throws.
            int BCD = 4;
            // Check for valid formatData (Must be a multiple of 4)
            if (formatBits.Count % BCD != 0)
            {
                throw new Exception(string.Format("Format bits are not a multiple of {0}.", BCD));
            }

            BitOrdering bo = (fd.Direction == CDFFileParser.FieldDefinition.TDirection.LSB) ? BitOrdering.LittleEndian : BitOrdering.BigEndian;
            UInt64 value = 0;

            // Each number is 4 digits
            byte eachBCDCount = (byte)(formatBits.Count / BCD);
            int k = 0;
            for (byte j = 0; j < eachBCDCount; j++)
            {
                k = j * BCD;
                byte eachBCDVal = 0;
                for (byte i = 0; i < 4; i++)
                {
                    if (formatBits[k])
                    {
                        // For MSB the first bit read is the digit's highest bit, for LSB its
                        // lowest.
                        if (bo == BitOrdering.BigEndian)
                        {
                            eachBCDVal |= (byte)(1 << ((3) - i));
                        }
                        else
                        {
                            eachBCDVal |= (byte)(1 << (i));
                        }
                    }
                    k++;
                }
                // Digits are combined most significant first, as in CalculateMSDFormatBits.
                value += eachBCDVal * (ulong)Math.Pow(10, eachBCDCount - (j + 1));
            }
            return value;
        }
        
        #endregion

        public static byte[] StipOffProxCustomerNumberForClockAndDataFormats(CDFFileParser cdfFileParser, bool[] boolPacsData, out string errorMsg)
        {
            // errorMsg is always empty here. The array passed in is changed in place before the
            // bytes are built.
            var ret = new byte[0];
            errorMsg = string.Empty;

            uint customerNumber = cdfFileParser.CustomerNumber;
            //special treatment for the clock and data customer number 74 96 bit format
            if (customerNumber == 74)
            {
                // Bits 4 and 7 to 10 are touched only for 96-bit data of customer number 74. When
                // bits 4 to 10 read 1,0,0,1,0,1,0, the set bits 4, 7 and 9 are cleared; all other
                // data is converted unchanged.
                if (boolPacsData.Length == 96)
                {
                    //first 5 are the Prox 7 bit customer code, B starts at index 4 checks B101B parity
                    if (boolPacsData[4] &&
                        !boolPacsData[5] && 
                        !boolPacsData[6] && 
                        boolPacsData[7] &&
                        !boolPacsData[8] && 
                        boolPacsData[9] &&
                        !boolPacsData[10]
                        )
                    {
                        boolPacsData[4] = false;
                        boolPacsData[7] = false;
                        boolPacsData[9] = false;
                    }
                }
            }
            ret = PACSHelper.BoolArrayToByteArray(boolPacsData);
            return ret;
        }
    }
}
