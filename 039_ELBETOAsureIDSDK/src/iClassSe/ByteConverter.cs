/*
 * Converts between byte lists and bit arrays, with the most significant bit first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELBETO.AsureID.SDK.iClassSe
{
    class ByteConverter
    {
        /// <summary>
        /// Each byte yields eight entries, from bit 7 down to bit 0. For example, 0x05 becomes five
        /// false entries followed by true, false, true. An empty list gives an empty array.
        /// </summary>
        public static bool[] ToBitArray(IList<byte> values)
        {
            int b = 0;
            int count = values.Count * 8;
            bool[] boolArray = new bool[count];

            for (int i = 0; i < values.Count; i++)
            {
                int intValue = values[i];
                for (int bitCounter = 7; bitCounter >= 0; bitCounter--)
                {
                    int bitValue = 1 << bitCounter;
                    boolArray[b++] = ((intValue & bitValue) > 0 ? 1 : 0) == 0 ? false : true;
                }
            }
            return boolArray;
        }

        /// <summary>
        /// Works from the end of the array: the bits are reversed, packed eight at a time into
        /// low-to-high positions, and each byte is inserted at the front. A length that is not a
        /// multiple of 8 is therefore padded with leading zeros. For example, the bits 1000000011
        /// give 0x02, 0x03.
        /// </summary>
        public static byte[] BoolArrayToByteArray(bool[] boolArray)
        {
            List<bool> bArray = new List<bool>(Enumerable.Reverse(boolArray));


            List<byte> bytes = new List<byte>(bArray.Count / 8 + 1);

            for (int i = 0; i < bArray.Count; i += 8)
            {
                byte b = 0;

                for (int j = 0; j < 8; ++j)
                {
                    if ((i + j) >= bArray.Count)
                    {
                        b |= (byte)((0) << j);
                    }
                    else
                    {
                        b |= (byte)((bArray[i + j] ? 1 : 0) << j);
                    }
                }
                bytes.Insert(0, b);
            }

            return bytes.ToArray();
        }
    }
}
