using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace ELBETO.PACSFormat
{
    /// <summary>
    /// A class allowing to convert byte values into string (and vice versa)
    /// </summary>
    public class HexConverter
    {
        #region Constants
        /// <summary>
        /// Byte widths of uint and ulong, used when bytes are ordered by hand.
        /// </summary>
        const int UINT32BYTELENGTH = 4;
        const int UINT64BYTELENGTH = 8;
        #endregion

        #region Conversion
        /// <summary>
        /// Gets the byte value of both hex chars provided (based on hexadecimal numbering system)
        /// </summary>
        /// <param name="hexValue">Character value of the hex value (0123456789ABCDEF)</param>
		/// <returns></returns>
		public static byte Get4bitsValue(char hexValue)
		{
            // Hex digits are accepted in both cases. For example, 'b' and 'B' both give 11.
            byte hexIndex;

			//First try 0 to 9
			if (hexValue >= '0' && hexValue <= '9')
			{
                hexIndex = (byte)(hexValue - '0');
			}
			//Try 'a' to 'f'
			else if (hexValue >= 'a' && hexValue <= 'f')
			{
				hexIndex = (byte)(10 + hexValue - 'a');
			}
			//Try 'A' to 'F'
			else if (hexValue >= 'A' && hexValue <= 'F')
			{
				hexIndex = (byte)(10 + hexValue - 'A');
			}
			//Not found: error
			else
			{
				// Throw always raises, so the assignment after it is never reached. It exists only
				// to satisfy definite assignment.
				CdfException.Throw("Not a valid hexadecimal character.", CdfExceptionType.Error);
				hexIndex = 0x00;
			}

			return hexIndex;
		}

		/// <summary>
		/// Gets the byte value of both hex chars provided (based on hexadecimal numbering system)
		/// </summary>
		/// <param name="hexValue">Value of the hex value (0123456789ABCDEF)</param>
		/// <returns>Character value of the byte provided as a parameter</returns>
		public static char Get4bitsChar(byte hexValue)
		{
			// The output uses upper-case letters. For example, 0x0C gives 'C'.
			if (hexValue >= 0x00 && hexValue <= 0x09)
				return (char)((byte)'0' + hexValue);
			else if (hexValue >= 0x0A && hexValue <= 0x0F)
				return (char)((byte)'A' + hexValue - 0x0A);
			else
			{
				// As in Get4bitsValue, the return after Throw is never reached.
				CdfException.Throw("Not a valid hexadecimal value (4 bits).", CdfExceptionType.Error);
				return '0';
			}
		}

        /// <summary>
        /// Gets the high order byte from an unsigned short value.
        /// </summary>
        /// <param name="value">A 16 bit unsigned integer value.</param>
        /// <returns>
        /// The first high ordered 8 bits of the value.
        /// </returns>
        public static byte GetHighByte(UInt16 value)
        {
            // For example, 0x12AB gives 0x12.
            return (byte)((value & 0xFF00) >> 8);
        }

        /// <summary>
        /// Gets the low order byte from an unsigned short value.
        /// </summary>
        /// <param name="value">A 16 bit unsigned integer value.</param>
        /// <returns>
        /// The first low ordered 8 bits of the value.
        /// </returns>
        public static byte GetLowByte(UInt16 value)
        {
            return (byte)(value & 0xFF);
        }
        #endregion

        #region Validation
        /// <summary>
        /// Gets the character value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static char GetCharValue(byte value)
        {
            // This does the same mapping as Get4bitsChar: any value above 0x0F throws, and the
            // return after Throw is never reached.
            switch (value)
            {
                case 0x00:
                    return '0';
                case 0x01:
                    return '1';
                case 0x02:
                    return '2';
                case 0x03:
                    return '3';
                case 0x04:
                    return '4';
                case 0x05:
                    return '5';
                case 0x06:
                    return '6';
                case 0x07:
                    return '7';
                case 0x08:
                    return '8';
                case 0x09:
                    return '9';
                case 0x0A:
                    return 'A';
                case 0x0B:
                    return 'B';
                case 0x0C:
                    return 'C';
                case 0x0D:
                    return 'D';
                case 0x0E:
                    return 'E';
                case 0x0F:
                    return 'F';
                default:
                    CdfException.Throw("Not a valid hexadecimal value.", CdfExceptionType.Error);
                    return '0';
            }
        }

        /// <summary>
        /// Determines whether the specified array contains only valid hex digits.
        /// (0123456789ABCDEF, 0123456789abcdef)
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="acceptSpace">if set to <c>true</c> [accept space].</param>
        /// <returns>
        /// <c>true</c> if [is valid] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(string value, bool acceptSpace)
        {
            // An empty string counts as valid, because its count of 0 is not negative.
            return GetHexCount(value, acceptSpace) >= 0;
        }

        /// <summary>
        /// Gets the hex count.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="acceptSpace">if set to <c>true</c> [accept space].</param>
        /// <returns> -1 if it contains other digits</returns>
        public static int GetHexCount(string value, bool acceptSpace)
        {
            // Spaces are never counted, so the result is the number of hex digits only. For
            // example, "0A 1B" gives 4 when spaces are accepted.
            int hexCount = 0;

            for (int i = 0; i < value.Length; i++)
            {
                char valueChar = value[i];
                if ((valueChar >= '0' && valueChar <= '9') ||
                    (valueChar >= 'a' && valueChar <= 'f') ||
                    (valueChar >= 'A' && valueChar <= 'F'))
                {
                    hexCount++;
                }
                else
                {
                    if (acceptSpace)
                    {
                        if (valueChar != ' ')
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            return hexCount;
        }
        #endregion

        #region To hex string

        /// <summary>
        /// Get the byte value of the 2 Ascii characters passed in parameter
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte GetByte(string value)
        {
            try
            {
                // Convert.ToByte with base 16 fails on text above FF or non-hex text. The failure
                // is rethrown as a CdfException, so the return of 0 is never reached.
                return Convert.ToByte(value, 16);
            }
            catch (Exception ex)
            {
                CdfException cdfEx = new CdfException("Unable to convert string to byte", ex);
                cdfEx.Data["value"] = value;
                CdfException.HandleException(cdfEx);
                return 0;
            }
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="bits">The bits.</param>
        /// <returns></returns>
        public static byte[] GetBytes(bool[] bits)
        {
            // The input is reversed so that bit 0 is its last element. Bits are then packed from
            // the end in groups of 8, and a shorter leading group becomes the high bits of the
            // first byte. For example, 9 bits 1,0,0,0,0,0,0,0,1 give 0x01 0x01.
            List<byte> bytes = new List<byte>((bits.Length / 8) + 1);
            List<bool> bitsList = new List<bool>(bits);
            bitsList.Reverse();
            bits = bitsList.ToArray();
            for (int curBit = 0; curBit < bits.Length; curBit+=8)
            {
                byte curByte = 0;
                for (byte bitValue = 0; (bitValue < 8) && ((curBit + bitValue) < bits.Length); bitValue++)
                {
                    if (bits[curBit + bitValue])
                    {
                        curByte |= (byte)((1 << bitValue));
                    }
                }

                // we insert the byte at the beginning
                // the bits are filled from MSB to LSB, but they need to be reordered
                // the easiest way is to insert at the beginning of the string each time
                bytes.Insert(0, curByte);
            }
            return bytes.ToArray();
        }

        #endregion

        #region GetBytes (string to byte[])

        /// <summary>
        /// Computes the byte equivalent from a string containing the hex representation of the binary data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static byte[] GetBytes(string value)
        {
            // A null string throws on Length. Spaces are skipped when parsing, and odd-length text
            // gets a leading zero nibble.
            List<byte> bytes = new List<byte>((value.Length / 2) + 1);
            GetBytes(value, bytes);
            return bytes.ToArray();
        }

        /// <summary>
        /// Computes the byte equivalent from a string containing the hex representation of the binary data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static byte[] GetBytes(StringBuilder value)
        {
            List<byte> bytes = new List<byte>((value.Length / 2) + 1);
            GetBytes(value, bytes);
            return bytes.ToArray();
        }

        /// <summary>
        /// Computing the byte equivalent from a string containing the hex representation of the binary data.
        /// 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        /// <param name="startIndex">Start index of the bytes array where the bytes will be set}.</param>
        public static void GetBytes(string value, ref byte[] bytes, int startIndex)
        {
            // When bytes is null, a new array of the exact size is made. A supplied array must
            // hold startIndex plus the byte count, or the copy throws IndexOutOfRangeException.
            List<byte> bytesList = new List<byte>((value.Length / 2) + 1);
            GetBytes(value, bytesList);
            // When a new array is made and startIndex is greater than 0, the copy runs past its
            // end.
            if (bytes == null) bytes = new byte[bytesList.Count];
            for (int i = 0; i < bytesList.Count; i++) 
                bytes[i + startIndex] = bytesList[i];
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        /// <param name="startIndex">Start index.</param>
        public static void GetBytes(StringBuilder value, ref byte[] bytes, int startIndex)
        {
            List<byte> bytesList = new List<byte>((value.Length / 2) + 1);
            GetBytes(value, bytesList);
            if (bytes == null) bytes = new byte[bytesList.Count];
            for (int i = 0; i < bytesList.Count; i++)
                bytes[i + startIndex] = bytesList[i];
        }

        /// <summary>
        /// Computes the byte equivalent from a string containing the hex representation of the binary data.
        /// 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        public static void GetBytes(string value, ref byte[] bytes)
        {
            GetBytes(value, ref bytes, 0);
        }


        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        public static void GetBytes(StringBuilder value, ref byte[] bytes)
        {
            GetBytes(value, ref bytes, 0);
        }
        
        /// <summary>
        /// Computes the byte equivalent from a string containing the hex representation of the binary data.
        /// 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        public static void GetBytes(string value, List<byte> bytes)
        {
            // Only non-space characters are counted, to decide whether the digit count is odd.
            int count = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != ' ')
                    count++;
            }
            byte byteValue = 0;
            int lowNibble = -1;
            int highNibble = -1;
            // For an odd count, a 0 high nibble is put in front. For example, "ABC" gives 0x0A
            // 0xBC.
            if (count % 2 != 0)
                highNibble = 0;

            for (int index = 0; index < value.Length; index++)
            {
                char currentChar = value[index];
                if (currentChar != ' ')
                {
                    // A byte is added only when both nibbles are set.
                    if (highNibble == -1)
                        highNibble = Get4bitsValue(currentChar);
                    else if (lowNibble == -1)
                        lowNibble = Get4bitsValue(currentChar);
                    if ((lowNibble > -1) && (highNibble > -1))
                    {
                        // For example, the pair 'A','B' gives (10 << 4) + 11 = 0xAB.
                        byteValue = (byte)((highNibble << 4) + lowNibble);
                        bytes.Add(byteValue);
                        lowNibble = -1;
                        highNibble = -1;
                    }
                }
            }

        }

        /// <summary>
        /// Gets the equivalent bytes of a hex string builder.
        /// </summary>
        /// <param name="value">A string builder.</param>
        /// <param name="bytes">The bytes.</param>
        public static void GetBytes(StringBuilder value, List<byte> bytes)
        {
            // This has the same logic as the string overload, so any change must be made to both.
            int count = 0;
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != ' ')
                    count++;
            }
            byte byteValue = 0;
            int lowNibble = -1;
            int highNibble = -1;
            if (count % 2 != 0)
                highNibble = 0;

            for (int index = 0; index < value.Length; index++)
            {
                char currentChar = value[index];
                if (currentChar != ' ')
                {
                    if (highNibble == -1)
                        highNibble = Get4bitsValue(currentChar);
                    else if (lowNibble == -1)
                        lowNibble = Get4bitsValue(currentChar);
                    if ((lowNibble > -1) && (highNibble > -1))
                    {
                        byteValue = (byte)((highNibble << 4) + lowNibble);
                        bytes.Add(byteValue);
                        lowNibble = -1;
                        highNibble = -1;
                    }
                }
            }
        }
        #endregion

        #region GetBytes (string to Ascii to byte[])
        /// <summary>
        /// Get the Ascii byte array of a string
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] GetAsciiBytes(string value)
        {
            // Characters outside ASCII become '?' with the standard ASCII encoding.
            return ASCIIEncoding.ASCII.GetBytes(value);
        }
        #endregion

        #region GetDecBytes (hexadecimal to decimal to byte[])
        /// <summary>
        /// Converts a decimal string into a byte array holding its digits
        /// two per byte, e.g. "58272714" gives 0x58 0x27 0x27 0x14.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] GetDecBytes(string value)
        {
            // Two digits fit in each byte, rounded up. For example, 5 digits need 3 bytes and the
            // result is 0x0d 0xdd 0xdd.
            byte[] retVal = new byte[value.Length / 2 + (value.Length % 2 == 0 ? 0 : 1)];
            GetDecBytes(value, ref retVal);
            return retVal;
        }

        /// <summary>
        /// Gets the dec bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        public static byte[] GetDecBytes(string value, ref byte[] bytes)
        {
            return GetDecBytes(value, ref bytes, false);
        }

        /// <summary>
        /// Gets the dec bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bytes">The bytes.</param>
        /// <param name="noThrow">if set to <c>true</c> [no throw].</param>
        /// <returns></returns>
        public static byte[] GetDecBytes(string value, ref byte[] bytes, bool noThrow)
        {
            try
            {
                // The parse result is unused. It serves only to reject non-decimal text or values
                // above ulong.MaxValue before the digits are packed as hex nibbles.
                UInt64 csnValue = UInt64.Parse(value);
                GetBytes(value, ref bytes);
            }
            catch (Exception ex)
            {
                // With noThrow, a failure returns zeros of length value.Length / 2, which is one
                // byte short for an odd length. Otherwise the error is rethrown as a CdfException.
                if (noThrow)
                    bytes = new byte[value.Length / 2];
                else
                    CdfException.HandleException(ex);
            }
            return bytes;
        }
        #endregion

        #region Get Bytes (to byte[])
        /// <summary>
        /// Gets a byte array from an unsigned integer number.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static byte[] GetDecBytes(uint value)
        {
            return GetDecBytes(value.ToString());
        }

        /// <summary>
        /// Gets a byte array from an unsigned integer number.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static byte[] GetDecBytes(ulong value)
        {
            return GetDecBytes(value.ToString());
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="byteOrdering">The byte ordering.</param>
        /// <returns></returns>
        public static byte[] GetBytes(UInt32 value, ByteOrdering byteOrdering)
        {
            // BitConverter is used directly only when the machine order already matches. Otherwise
            // the bytes are written by hand with the most significant byte first.
            if ((byteOrdering == ByteOrdering.LittleEndian) && BitConverter.IsLittleEndian) return BitConverter.GetBytes(value);
            else if ((byteOrdering == ByteOrdering.BigEndian) && !BitConverter.IsLittleEndian) return BitConverter.GetBytes(value);
            else
            {
                byte[] bytes = new byte[UINT32BYTELENGTH];
                for (int i = 0; i < UINT32BYTELENGTH; i++)
                {
                    // This branch always yields big-endian order, which serves the LittleEndian
                    // request only on a big-endian machine. For example, 0x01020304 gives 01 02 03
                    // 04.
                    bytes[(UINT32BYTELENGTH - i - 1)] = (byte)(value & 0xFF);
                    value >>= 8;
                }

                return bytes;
            }
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="byteOrdering">The byte ordering.</param>
        /// <returns></returns>
        public static byte[] GetBytes(UInt64 value, ByteOrdering byteOrdering)
        {
            if ((byteOrdering == ByteOrdering.LittleEndian) && BitConverter.IsLittleEndian) return BitConverter.GetBytes(value);
            else if ((byteOrdering == ByteOrdering.BigEndian) && !BitConverter.IsLittleEndian) return BitConverter.GetBytes(value);
            else
            {
                byte[] bytes = new byte[UINT64BYTELENGTH];
                for (int i = 0; i < UINT64BYTELENGTH; i++)
                {
                    // As in the 32-bit overload, the most significant byte comes first.
                    bytes[(UINT64BYTELENGTH - i - 1)] = (byte)(value & 0xFF);
                    value >>= 8;
                }

                return bytes;
            }
        }
        #endregion

        #region Conversion from byte[] to others
        /// <summary>
        /// Converts an array into a UInt32 value
        /// </summary>
        /// <param name="bytValues"></param>
        /// <param name="FirstIndex"></param>
        /// <param name="Length"></param>
        /// <param name="byteOrdering"></param>
        /// <returns></returns>
        public static uint ToUInt32(byte[] bytValues, int FirstIndex, int Length, ByteOrdering byteOrdering)
        {
            // Anything beyond 4 bytes is ignored. When FirstIndex is past the end, the result is
            // 0, but FirstIndex + Length beyond the end still throws.
            if (Length > UINT32BYTELENGTH)
                Length = UINT32BYTELENGTH;
            uint uRetVal = 0;
            if (FirstIndex < bytValues.Length)
            {
                if (byteOrdering == ByteOrdering.BigEndian)
                {
                    for (int i = 0; i < Length; i++)
                    {
                        // For big-endian input, the first byte goes highest. For example, 01 02
                        // gives 0x0102, and little-endian input gives 0x0201.
                        uint curVal = ((uint)bytValues[FirstIndex + i] << (((Length) - 1 - i) * 8));
                        uRetVal |= curVal;
                    }
                }
                else
                {
                    for (int i = 0; i < Length; i++)
                    {
                        uint curVal = ((uint)bytValues[FirstIndex + i] << (i * 8));
                        uRetVal |= curVal;
                    }
                }
            }
            return uRetVal;
        }

        /// <summary>
        /// Converts an array into a UInt64 value
        /// </summary>
        /// <param name="bytValues"></param>
        /// <param name="FirstIndex"></param>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static ulong ToUInt64(byte[] bytValues, int FirstIndex, int Length, ByteOrdering byteOrdering)
        {
            // Unlike ToUInt32, there is no check that FirstIndex lies inside the array.
            if (Length > UINT64BYTELENGTH)
                Length = UINT64BYTELENGTH;
            ulong uRetVal = 0;
            ulong curVal;
            if (byteOrdering == ByteOrdering.BigEndian)
            {
                for (int i = 0; i < Length; i++)
                {
                    curVal = bytValues[FirstIndex + i];
                    curVal = curVal << (((Length) - 1 - i) * 8);
                    uRetVal |= curVal;
                }
            }
            else
            {
                for (int i = 0; i < Length; i++)
                {
                    curVal = bytValues[FirstIndex + i];
                    curVal = curVal << (i * 8);
                    uRetVal |= curVal;
                }
            }
            return uRetVal;
        }

        /// <summary>
        /// Converts a byte representing a DEC value into a uint32
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static uint ToDecUInt32(byte[] value)
        {
            // The bytes are read as packed decimal digits: their hex text is parsed as a decimal
            // number. For example, 0x12 0x34 gives 1234. A nibble A to F or an overflow throws.
            string strval = ToString(value);
            return uint.Parse(strval);
        }

        /// <summary>
        /// Converts a byte representing a DEC value into a uint64
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ulong ToDecUInt64(byte[] value)
        {
            string strval = ToString(value);
            return ulong.Parse(strval);
        }

        /// <summary>
        /// Converts two byte into a UInt16 value
        /// </summary>
        /// <param name="highValue">High value</param>
        /// <param name="lowValue">Low value</param>
        /// <returns></returns>
        public static UInt16 ToUShort(byte highValue, byte lowValue)
        {
            // For example, 0x12 and 0xAB give 0x12AB.
            return (ushort)((ushort)(highValue << 8) | lowValue);
        }

        /// <summary>
        /// Converts an array of byte into a bit array (of bytes)
        /// </summary>
        /// <param name="values">Array of values to convert to bit array.</param>
        /// <returns></returns>
        public static bool[] ToBitArray(IList<byte> values)
        {
            // Within each byte, the most significant bit comes first. For example, 0x80 gives true
            // followed by seven false values.
            int BitLenth = values.Count * 8;
            int curIndex = 0;
            bool[] bitArray = new bool[BitLenth];
            for (int i = 0; i < values.Count; i++)
            {
                int val = values[i];
                for (int j = 7; j >= 0; j--)
                {
                    int bitmask = 1 << j;
                    bool bitValue = ((val & bitmask) > 0 ? true : false);
                    bitArray[curIndex++] = bitValue;
                }
            }

            return bitArray;
        }

        /// <summary>
        /// Converts an array of byte into the bit's list provided as following : (isFirst bit set, isSecond bit set, ...).
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="bitArray">The bit array.</param>
        public static void ToBitArray(IList<byte> values, List<bool> bitArray)
        {
            // The bits are appended to the list given, which is not cleared first.
            for (int i = 0; i < values.Count; i++)
            {
                int val = values[i];
                for (int j = 7; j >= 0; j--)
                {
                    int bitmask = 1 << j;
                    bool bitValue = ((val & bitmask) > 0 ? true : false);
                    bitArray.Add(bitValue);
                }
            }
        }
        #endregion

        #region Reversing bytes functions
        /// <summary>
        /// Reverses the bits of a byte.
        /// </summary>
        /// <param name="value">The value.</param>
        public static void ReverseBits(ref byte value)
        {
            byte oldValue = value;
            value = 0;
            for (int i = 0; i < 8; i++)
            {
                int mask = 1 << i;
                if ((oldValue & mask) > 0)
                {
                    // Bit i moves to bit 7 - i. For example, 0x01 becomes 0x80.
                    int newValue = 1 << (8 - i - 1);
                    value = (byte)(value | (byte)newValue);
                }
            }
        }

        /// <summary>
        /// Reverses the bits of an integer.
        /// </summary>
        /// <param name="value">The value.</param>
        public static void ReverseBits(ref uint value)
        {
            uint oldValue = value;
            value = 0;
            for (int i = 0; i < 32; i++)
            {
                uint mask = (uint)1 << i;
                if ((oldValue & mask) > 0)
                {
                    // Bit i moves to bit 31 - i.
                    uint newValue = (uint)1 << (32 - i - 1);
                    value = value | newValue;
                }
            }
        }

        /// <summary>
        /// Reverses the bits.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public static void ReverseBits(ref byte[] values)
        {
            ReverseBits(ref values, 0, values.Length);
        }

        /// <summary>
        /// Reverses the bits.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="firstIndex">The first index.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public static void ReverseBits(ref byte[] values, int firstIndex, int length)
        {
            byte firstValue;
            byte secondValue;
            // This swaps bytes at mirrored positions and reverses the bits of each, which reverses
            // the whole bit string of the span. For example, 01 80 becomes 01 80, and 01 00
            // becomes 00 80.
            int halfLength = firstIndex + length / 2;
            for (int i = firstIndex; i < halfLength; i++)
            {
                int j = firstIndex + length - 1 - (i - firstIndex);
                firstValue = values[i];
                secondValue = values[j];
                ReverseBits(ref secondValue);
                ReverseBits(ref firstValue);

                values[i] = secondValue;
                values[j] = firstValue;
            }
            // With an odd length, the middle byte has no partner but still needs its own bits
            // reversed.
            if (length % 2 > 0)
            {
                firstValue = values[halfLength];
                ReverseBits(ref firstValue);
                values[halfLength] = firstValue;
            }
        }
        #endregion

        #region To hex string
        /// <summary>
        /// Converts a byte into a string composed of two hex chars
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(byte value)
        {
            // The output is two upper-case hex digits. For example, 10 gives "0A".
            return String.Format("{0:X02}", (int)value);
        }

        /// <summary>
        /// Converts an array of bytes into a string and append a space after each byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(IList<byte> value, bool addSpace)
        {
            return ToStringBuilder(value, addSpace).ToString();
        }

        /// <summary>
        /// Converts an array of bytes into a string of 2 digit hex
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(IList<byte> value)
        {
            return ToString(value, false);
        }

        /// <summary>
        /// Convert an hexa byte to two characters
        /// It will appended the hexa character values to the result hexString.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="hexString"></param>
        public static void ToStringBuilder(byte value, ref StringBuilder hexString)
        {
            // The high nibble is written first, so 0xAB gives "AB".
            byte digit2 = (byte)(value >> 4);
            byte digit1 = (byte)(value & 0x0F);
            hexString.Append(GetCharValue(digit2));
            hexString.Append(GetCharValue(digit1));
        }

        /// <summary>
        /// Converts an array of bytes into a string and append a space after each byte
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="addSpace">if set to <c>true</c> [add space].</param>
        /// <returns></returns>
        public static StringBuilder ToStringBuilder(IList<byte> value, bool addSpace)
        {
            StringBuilder retVal = new StringBuilder();
            if (value != null)
            {
                // Each byte needs up to 3 characters: two digits and an optional space.
                retVal.Capacity = value.Count * 3;
                ToStringBuilder(value, addSpace, ref retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Converts an array of bytes into a string and append a space after each byte
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="addSpace">if set to <c>true</c> [add space].</param>
        /// <param name="hexString">The hex string.</param>
        /// <returns></returns>
        public static void ToStringBuilder(IList<byte> value, bool addSpace, ref StringBuilder hexString)
        {
            if (value != null)
            {
                // we make the assumption that capacity has been preset on the stringbuilder object
                for (int i = 0; i < value.Count; i++)
                {
                    ToStringBuilder(value[i], ref hexString);
                    // When a space is added, the result ends with a trailing space.
                    if (addSpace) hexString.Append(' ');
                }
            }
            else
                hexString.Length = 0;
        }
        #endregion
        #region To Dec Byte ({2, 4}) to string

        /// <summary>
        /// Get the equivalent decimal string from a byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToDecString(byte[] value)
        {
            return ToDecString(value, false);
        }



        /// <summary>
        /// Gets the dec string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="noThrow">if set to <c>true</c> [no throw].</param>
        /// <returns></returns>
        public static string ToDecString(byte[] value, bool noThrow)
        {
            try
            {
                // Any byte with a nibble above 9, or text too long for a ulong, makes the parse
                // throw. The hex text is returned only for valid packed decimal.
                string strValue = ToString(value);
                ulong decVal = ulong.Parse(strValue);

                return strValue;
            }
            catch (Exception ex)
            {
                if (noThrow)
                {
                    // With noThrow, the result is a run of zeros of the same byte length. For
                    // example, 2 bytes give "0000".
                    byte[] tmpValue = new byte[value.Length];
                    return ToString(tmpValue);
                }
                else
                    CdfException.HandleException(ex);
            }
            return null;
        }

        #endregion

        #region ToAsciiString
        /// <summary>
        /// Converts a byte array into an ASCII string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static string ToAsciiString(byte[] value)
        {
            return ASCIIEncoding.ASCII.GetString(value);
        }

        #endregion

        /// <summary>
        /// Equalses the specified left.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="rigth">The rigth.</param>
        /// <returns></returns>
        public static bool Equals(byte[] left, byte[] rigth)
        {
            // Either array being null throws on Length.
            if (left.Length != rigth.Length)
                return false;
            for (int i = 0; i < left.Length; i++)
            {
                if (left[i] != rigth[i])
                    return false;
            }
            return true;
        }
    }
}
