/*
 * Converts between byte arrays and uppercase hex strings in two layouts. The LSB pair keeps byte
 * order and drops trailing zero bytes when formatting; Format and HexStringToByteArray both use
 * this pair. The MSB pair left-pads to whole blocks and reverses the order of block-sized groups
 * while keeping byte order inside each group. The constructor's sizes are kept in fields, but the
 * LSB path does not read them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class CustomHexDataFormatter : ICustomDataFormatter
    {
        private uint _numBytes = 0;
        private uint _blockSize = 0;

        /// <summary>
        /// Sets formatter settings for formatting raw data the same way it was programmed.
        /// </summary>
        /// <param name="numBytes">Number of bytes of raw data.</param>
        /// <param name="blockSize">Number of bytes to consider as a single bitfield of data.</param>
        public CustomHexDataFormatter(uint numBytes, uint blockSize)
        {
            _numBytes = numBytes;
            _blockSize = blockSize;            
        }
        
        #region IFormatProvider Members

        public object GetFormat(Type type)
        {
            return this;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg != null && arg is byte[])
            {
                return ByteArrayToHexStringLSB(arg as byte[]);
            }

            return string.Empty;
        }

        #endregion

        public byte[] HexStringToByteArray(string HexString)
        {
            return HexStringToByteArrayLSB(HexString);
        }

        /// <summary>
        /// Pairs hex digits into bytes from the left, and an odd-length string gets a '0' appended,
        /// so "ABC" becomes {0xAB, 0xC0}. Non-hex digits make Convert.ToByte throw FormatException,
        /// and a null string throws in string.Copy.
        /// </summary>
        public static byte[] HexStringToByteArrayLSB(string HexString)
        {
            string data = string.Copy(HexString);

            if (data.Length % 2 != 0)
            {
                data += "0";
            }

            byte[] bytes = new byte[data.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
            {
                string curByteString = data.Substring(i * 2, 2);
                bytes[i] = Convert.ToByte(curByteString, 16);
            }

            return bytes;
        }

        /// <summary>
        /// Walks back from the end past zero bytes and formats only the bytes before them. So
        /// {0x12, 0x00, 0x34, 0x00} gives "120034", and an all-zero, empty or null array gives an
        /// empty string.
        /// </summary>
        public static string ByteArrayToHexStringLSB(byte[] ba)
        {
            if (ba != null && ba.Length > 0)
            {
                // Find the last non-zero byte in the array.
                int index = ba.Length - 1;
                while (index >= 0)
                {
                    // Keep track of the last non-zero byte in the array.
                    if (ba[index] == 0)
                    {
                        index--;
                    }
                    else
                    {
                        break;
                    }
                }
                byte[] a = new byte[index + 1];
                Array.Copy(ba, a, a.Length);
                StringBuilder hex = new StringBuilder(a.Length * 2);
                foreach (byte b in a)
                    hex.AppendFormat("{0:X2}", b);
                return hex.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Left-pads the string with '0' to numBytes * 2 chars, then reads byte pairs from the left
        /// and stores them from the last block backwards. With numBytes 4, blockSize 2 and
        /// "AABBCCDD", bytes[2..3] become AA BB and bytes[0..1] become CC DD. blockSize must be
        /// non-zero.
        /// </summary>
        public static byte[] HexStringToByteArrayMSB(string HexString, uint numBytes, uint blockSize)
        {
            string data = string.Copy(HexString);
            int difference = (int)(numBytes * 2) - data.Length;
            // Zero-Pad the hex string.
            if (difference > 0)
            {
                for (int i = 0; i < difference; i++)
                {
                    data = data.Insert(0, "0");
                }
            }
        

            byte[] bytes = new byte[data.Length / 2];
            int j = 0;

            for (int i = (int)(numBytes / blockSize) - 1; i >= 0; i--)
            {
                for (int q = 0; q < blockSize; q++)
                {
                    string curByteString = data.Substring(j, 2);
                    bytes[i * blockSize + q] = Convert.ToByte(curByteString, 16);
                    j += 2;
                }
            }

            return bytes;
        }

        public static string ByteArrayToHexStringMSB(byte[] ba, uint blockSizeInBytes)
        {
            if (ba != null)
            {
                List<byte> bytes = new List<byte>(ba.Length);
                bytes.AddRange(ba);

                // Prepends zero bytes until the count is a whole number of blocks; a zero block
                // size makes the modulo throw DivideByZeroException.
                while (bytes.Count % blockSizeInBytes != 0)
                {
                    bytes.Insert(0, (byte)0x00);
                }

                byte[] padded = bytes.ToArray();
                int j = 0;
                // Copies blocks of the padded array into the list in reverse block order, keeping
                // byte order within each block. With block size 2, {0x00, 0x01, 0x02, 0x03}
                // becomes {0x02, 0x03, 0x00, 0x01}.
                for (int i = ((int)(padded.Length / blockSizeInBytes)) - 1; i >= 0; i--)
                {
                    for (int q = 0; q < blockSizeInBytes; q++)
                    {
                        bytes[i * (int)blockSizeInBytes + q] = padded[j++];
                    }
                }

                StringBuilder hex = new StringBuilder(bytes.Count * 2);
                foreach (byte b in bytes)
                    hex.AppendFormat("{0:X2}", b);
                // Leading '0' characters are trimmed, so the example above prints "2030001" and an
                // all-zero array prints an empty string.
                return hex.ToString().TrimStart('0');
            }
            else return string.Empty;
        }
    }
}
