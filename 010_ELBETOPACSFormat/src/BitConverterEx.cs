/*
 * Converts between unsigned integers, bool bit lists, bytes and bit strings. A BitOrdering chooses
 * whether list position 0 is the least significant bit (LittleEndian) or the most significant bit
 * of the field (BigEndian). The integer builders read a startIndex/length window from a list.
 * ToByte and ToBytes are built on ToInt32 and pack big-endian, with any partial byte placed first.
 * The parity helpers XOR a window of bits. Errors go through CdfException.Throw, which raises at
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ELBETO.PACSFormat
{
  public static class BitConverterEx
  {
    #region Properties

    public const int BYTEBITLENGTH = 8;

    public const int UINT32BITLENGTH = 32;

    public const int UINT64BITLENGTH = 64;

    #endregion

    #region Methods

    /// <summary>
    /// Writes the highest index first, so bit 0 is the last character: a length-3 BitArray with
    /// only index 0 set becomes "001".
    /// </summary>
    public static string ToString(BitArray bitArray)
    {
      var sb = new StringBuilder(bitArray.Length);
      for (var i = bitArray.Length - 1; i >= 0; i--)
      {
        sb.Append(bitArray[i] ? "1" : "0");
      }

      return sb.ToString();
    }

    /// <summary>
    /// Always 32 entries. LittleEndian puts bit i of value at entry i, and BigEndian puts it at
    /// entry 31 - i, so value 1 sets entry 0 or entry 31.
    /// </summary>
    public static bool[] GetBitArray(uint value, BitOrdering bitOrdering)
    {
      var mask = 1;
      var result = new bool[BitConverterEx.UINT32BITLENGTH];
      for (var i = 0; i < BitConverterEx.UINT32BITLENGTH; i++)
      {
        var index = mask << i;
        var bitValue = (value & index) > 0 ? true : false;
        if (bitOrdering == BitOrdering.LittleEndian)
        {
          result[i] = bitValue;
        }
        else
        {
          result[BitConverterEx.UINT32BITLENGTH - i - 1] = bitValue;
        }
      }

      return result;
    }

    /// <summary>
    /// With LittleEndian the index counts up from the least significant bit and bitsLength is
    /// ignored. With BigEndian, index 0 is bit bitsLength - 1: index 0, bitsLength 7 tests bit 6,
    /// so value 64 returns true.
    /// </summary>
    public static bool GetBitValue(int index, int bitsLength, ulong value, BitOrdering bitOrdering)
    {
      bool bitValue;
      ulong mask;

      if (bitOrdering == BitOrdering.LittleEndian)
      {
        mask = (ulong)1 << index;
      }
      else
      {
        mask = (ulong)1 << (bitsLength - index - 1);
      }
      bitValue = (value & mask) > 0 ? true : false;
      return bitValue;
    }

    public static uint ToInt32(params bool[] bitValues)
    {
      return BitConverterEx.ToInt32(bitValues, 0, bitValues.Length, BitOrdering.LittleEndian);
    }

    public static uint ToInt32(IList<bool> bitValues, BitOrdering bitOrdering)
    {
      return BitConverterEx.ToInt32(bitValues, 0, bitValues.Count, bitOrdering);
    }

    /// <summary>
    /// The bit at startIndex becomes bit 0 (LittleEndian) or bit length - 1 (BigEndian). List
    /// 1,0,1,1 gives 13 little-endian and 11 big-endian. Only set bits are ORed in, so length 0
    /// returns 0.
    /// </summary>
    public static uint ToInt32(IList<bool> bitValues, int startIndex, int length, BitOrdering bitOrdering)
    {
      if (length > BitConverterEx.UINT32BITLENGTH)
        CdfException.Throw("Integer length must be lower than 32.", CdfExceptionType.Error);
      uint mask = 1;
      uint value = 0;
      for (int i = startIndex; i < (startIndex + length); i++)
      {
        if (bitValues[i])
        {
          if (bitOrdering == BitOrdering.LittleEndian)
            value |= (mask << (i - startIndex));
          else
            value |= (mask << (length - (i - startIndex) - 1));
        }
      }

      return value;
    }

    public static ulong ToInt64(params bool[] bitValues)
    {
      return BitConverterEx.ToInt64(bitValues, 0, bitValues.Length, BitOrdering.LittleEndian);
    }

    public static ulong ToInt64(IList<bool> bitValues, BitOrdering bitOrdering)
    {
      return BitConverterEx.ToInt64(bitValues, 0, bitValues.Count, bitOrdering);
    }

    public static ulong ToInt64(IList<bool> bitValues, int startIndex, int length, BitOrdering bitOrdering)
    {
      if (length > BitConverterEx.UINT64BITLENGTH)
        CdfException.Throw("Integer length must be lower than 64.", CdfExceptionType.Error);
      ulong mask = 1;
      ulong value = 0;
      for (int i = startIndex; i < (startIndex + length); i++)
      {
        if (bitValues[i])
        {
          if (bitOrdering == BitOrdering.LittleEndian)
            value |= (mask << (i - startIndex));
          else
            value |= (mask << (length - (i - startIndex) - 1));
        }
      }

      return value;
    }

    /// <summary>
    /// Goes through ToInt32 and truncates to a byte, so length must not exceed 8.
    /// </summary>
    public static byte ToByte(IList<bool> bitValues, int startIndex, int length, BitOrdering bitOrdering)
    {
      if (length > BYTEBITLENGTH)
        CdfException.Throw("Byte length must be lower than 8.", CdfExceptionType.Error);
      return (byte)BitConverterEx.ToInt32(bitValues, startIndex, length, bitOrdering);
    }

    /// <summary>
    /// The byte count is length/8 rounded up. The first byte takes the remainder bits (length % 8)
    /// right-aligned, and each later byte takes 8. Example: 12 bits give 2 bytes, the first from 4
    /// bits and the second from the next 8. 16 bits give two full bytes because bitShift becomes 8.
    /// </summary>
    public static byte[] ToBytes(IList<bool> bitValues, int startIndex, int length)
    {
      byte[] result = null;
      int targetByteSize = length / BYTEBITLENGTH;
      int bitShift = length % BYTEBITLENGTH;
      if ((length % BYTEBITLENGTH) > 0)
        targetByteSize++;
      else
        bitShift = BYTEBITLENGTH;
      result = new byte[targetByteSize];

      int bitIndex = startIndex;
      int todo = bitShift;
      for (int i = 0; i < targetByteSize; i++)
      {
        result[i] = BitConverterEx.ToByte(bitValues, bitIndex, todo, BitOrdering.BigEndian);
        bitIndex += todo;
        todo = BYTEBITLENGTH;
      }

      return result;
    }

    /// <summary>
    /// Takes only positions whose mask character is not '0', and indexes bitValues by mask
    /// position, so bitValues must be at least as long as the mask. Bits are packed MSB first, with
    /// a short first byte right-aligned: 12 selected bits put the first 4 into bits 3..0 of byte 0.
    /// </summary>
    public static byte[] ToBytes(IList<bool> bitValues, string mask)
    {
      int total = 0;
      int targetByteSize, bitShift;
      byte[] result;
      int resIndex;

      for (int i = 0; i < mask.Length; i++)
        if (mask[i] != '0')
          total++;

      targetByteSize = total / BYTEBITLENGTH;
      bitShift = total % BYTEBITLENGTH;
      if ((total % BYTEBITLENGTH) > 0)
        targetByteSize++;
      else
        bitShift = BYTEBITLENGTH;
      result = new byte[targetByteSize];

      resIndex = 0;
      for (int i = 0; i < mask.Length; i++)
      {
        if (mask[i] != '0')
        {
          // Decrementing first makes bitShift the bit being written. Reaching 0 closes the byte,
          // and the next byte starts at bit 7.
          bitShift--;
          if (bitValues[i])
            result[resIndex] |= (byte)(1 << bitShift);
          if (bitShift <= 0)
          {
            resIndex++;
            bitShift = BYTEBITLENGTH;
          }
        }
      }
      return result;
    }

    public static uint CalculateEvenParity(params bool[] bitValues)
    {
      return BitConverterEx.CalculateEvenParity(bitValues, 0, bitValues.Length);
    }

    /// <summary>
    /// XOR over the window returns 1 for an odd count of set bits, so appending it makes the total
    /// even: 1,1,0 gives 0. The bit at startIndex is read unconditionally, so the window needs at
    /// least one bit.
    /// </summary>
    public static uint CalculateEvenParity(IList<bool> bitValues, int startIndex, int length)
    {
      uint mask = 1;
      uint zero = 0;
      uint parity = bitValues[startIndex] ? mask : zero;
      for (int i = startIndex + 1; i < (startIndex + length); i++)
        parity ^= bitValues[i] ? mask : zero;

      return parity;
    }

    public static uint CalculateOddParity(params bool[] bitValues)
    {
      return BitConverterEx.CalculateOddParity(bitValues, 0, bitValues.Length);
    }

    /// <summary>
    /// Inverts the even result: 1,1,0 gives 1.
    /// </summary>
    public static uint CalculateOddParity(IList<bool> bitValues, int startIndex, int length)
    {
      uint mask = 1;
      uint zero = 0;

      uint parity = CalculateEvenParity(bitValues, startIndex, length);
      parity = parity > 0 ? zero : mask;
      return parity;
    }

    #endregion
  }
}
