/*
 * Models tag-length-value objects as a chain. Each TlvApdu holds a one-byte tag, a length and
 * either raw value bytes or a ChildApdu, which is the object nested in the value or the object
 * that follows it. The byte-array constructor parses recursively. It finds where the value starts
 * by searching for the next tag taken from expectedTagQueue, or it assumes one length byte when
 * the queue is null. GenerateApduBytes sizes a buffer, and PopulateApduTlvBytes fills it with the
 * tag, the length low byte first, and then the value, or the child when there is no value.
 */
using System;
using System.Collections.Generic;

namespace ELBETO.SecureIssuance.SymeNia
{
    public class TlvApdu
    {
        private byte Tag;
        private int Length;
        /// <summary>
        /// Index in the parsed input where the value begins; it stays 0 when the expected tag is
        /// never found, which also leaves Length at 0.
        /// </summary>
        private int ValueStartByte;
        private byte[] Value;
        /// <summary>
        /// The parser sets this to the nested object when the value runs to the end of the input,
        /// or to the following object when bytes remain after it; the two cases never both apply.
        /// </summary>
        private TlvApdu ChildApdu;

        public TlvApdu(byte tag, int length, byte[] value)
        {
            Tag = tag;
            Length = length;
            Value = value;
        }

        /// <summary>
        /// length is written as given, so it must be at least the child's full encoded size (tag,
        /// length bytes and value) for the child to fit in the buffer from GenerateApduBytes.
        /// </summary>
        public TlvApdu(byte tag, int length, TlvApdu childTlvApdu)
        {
            Tag = tag;
            Length = length;
            ChildApdu = childTlvApdu;
        }

        public TlvApdu(byte[] apduBytes, Queue<byte> expectedTagQueue)
        {
            if (apduBytes != null && apduBytes.Length > 0)
            {
                // Create apdu with tag and length
                Tag = apduBytes[0];

                // Length bytes are (x+1), where x is tag, length is bytes index 1 through x.
                if (expectedTagQueue != null)
                {
                    // Dequeue throws on an empty queue, so the queue needs one tag for every
                    // object the parse reaches.
                    byte nextExpectedTag = expectedTagQueue.Dequeue();
                    for (int tlvLengthBytesEndIndex = 2;
                        tlvLengthBytesEndIndex < apduBytes.Length; tlvLengthBytesEndIndex++)
                    {
                        // Scanning starts at index 2, past the tag and the first length byte, and
                        // the first match marks the value start. For A0 05 80 03 01 02 03 with 80
                        // expected, the match is at index 2, the length is the single byte 05, and
                        // the value is the five bytes from index 2.
                        if (apduBytes[tlvLengthBytesEndIndex] == nextExpectedTag)
                        {
                            ValueStartByte = tlvLengthBytesEndIndex;
                            // BER-TLV
                            // Value start index:
                            //  2: 1 byte length
                            //  3: 2 byte length
                            //  4: 3 byte length
                            //  otherwise: 4 byte length
                            if (tlvLengthBytesEndIndex == 2)
                            {
                                Length = BitConverter.ToInt32(new byte[] { apduBytes[1], 0, 0, 0 }, 0);
                                break;
                            }
                            else if (tlvLengthBytesEndIndex == 3)
                            {
                                // Two length bytes are read low byte first on a little-endian
                                // host, so 34 12 gives 0x1234.
                                Length = BitConverter.ToUInt16(new byte[] { apduBytes[1], apduBytes[2] }, 0);
                            }
                            else if (tlvLengthBytesEndIndex == 4)
                            {
                                Length = BitConverter.ToInt32(new byte[] { apduBytes[1], apduBytes[2], apduBytes[3], 0 }, 0);
                            }
                            else
                            {
                                // A value start at index 5 or beyond reads four length bytes, and
                                // any bytes between them and the value start are ignored.
                                Length = BitConverter.ToInt32(new byte[] { apduBytes[1], apduBytes[2], apduBytes[3], apduBytes[4] }, 0);
                            }

                            break;
                        }
                    }
                }
                else
                {
                    // EMV
                    // EMV Length-Value Object:
                    // Bytes:
                    //  2: Length
                    ValueStartByte = 2;
                    // Without a queue the length is byte 1 alone, so values here are at most 255
                    // bytes.
                    Length = apduBytes[1];
                }

                // The Value has starting point and a length.
                if (ValueStartByte + Length <= apduBytes.Length)
                {
                    // If the declared length runs past the input, this block is skipped and Value
                    // stays null with no child.
                    Value = new byte[Length];
                    Array.Copy(apduBytes, ValueStartByte, Value, 0, Length);

                    // this case is if there is more than one APDU in the current object
                    // we only know how to worth with our APDUs so we are guaranteed at least 3 bytes (tag length+)
                    if (Value.Length >= 3 && ValueStartByte + Length == apduBytes.Length)
                    {
                        ChildApdu = new TlvApdu(Value, expectedTagQueue);
                    }

                    // this case is if there are more APDUs after this one (found through the length)
                    if (ValueStartByte > 0 && apduBytes.Length > ValueStartByte + Length)
                    {
                        // The ValueStartByte > 0 guard stops an unmatched tag (start 0, length 0)
                        // from re-parsing the whole input as its own successor.
                        byte[] nextApduBytes = new byte[apduBytes.Length - (ValueStartByte + Length)];
                        Array.Copy(apduBytes, ValueStartByte + Length, nextApduBytes, 0, nextApduBytes.Length);
                        ChildApdu = new TlvApdu(nextApduBytes, expectedTagQueue);
                    }
                }
            }
        }

        public byte[] GenerateApduBytes()
        {
            // One length byte below 0xFF, two up to 0xFFFF, otherwise four, so a 255-byte value
            // already takes two: 1 + 2 + 255 = 258 bytes.
            int totalLengthBytesUsed = Length < 0xFF ? 1 : Length <= 0xFFFF ? 2 : Length < 0x1A ? 3 : 4;
            byte[] apduBytes = new byte[1 + totalLengthBytesUsed + Length];
            PopulateApduTlvBytes(apduBytes, 0);
            return apduBytes;
        }

        public void PopulateApduTlvBytes(byte[] apduBytes, int curIndex)
        {
            int totalLengthBytesUsed = Length < 0xFF ? 1 : Length <= 0xFFFF ? 2 : Length < 0x1A ? 3 : 4;

            apduBytes[curIndex] = Tag;
            if (totalLengthBytesUsed == 1)
            {
                apduBytes[curIndex + 1] = (byte)Length;
            }
            else if (totalLengthBytesUsed == 2)
            {
                // Low byte first, so Length 0x1234 is written as 34 12, matching what the parser
                // reads back.
                apduBytes[curIndex + 1] = (byte)(Length & 0xFF);
                apduBytes[curIndex + 2] = (byte)((Length >> 8) & 0xFF);
            }
            else if (totalLengthBytesUsed == 3)
            {
                apduBytes[curIndex + 1] = (byte)(Length & 0xFF);
                apduBytes[curIndex + 2] = (byte)((Length >> 8) & 0xFF);
                apduBytes[curIndex + 3] = (byte)((Length >> 16) & 0xFF);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(Length), 0, apduBytes, curIndex + 1, 4);
            }

            // A non-empty Value takes precedence; ChildApdu is written only when Value is null or
            // empty, starting right after the length bytes.
            if (Value != null && Value.Length > 0)
            {
                Array.Copy(Value, 0, apduBytes, curIndex + 1 + totalLengthBytesUsed, Value.Length);
            }
            else if (ChildApdu != null)
            {
                ChildApdu.PopulateApduTlvBytes(apduBytes, curIndex + 1 + totalLengthBytesUsed);
            }
        }
    }
}
