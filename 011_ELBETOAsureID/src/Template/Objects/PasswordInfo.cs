/*
 * Holds a password string, the rule for turning it into bytes, and an active flag.
 * GetPasswordBytes applies that rule on demand and returns null when the text can't be converted,
 * so callers must check for null before using the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ELBETO.AsureID.Template.Objects
{
    public class PasswordInfo
    {
        public string Password { get; private set; }
        public ByteConvertType ByteConvertType { get; private set; }
        public bool Active { get; private set; }

        public PasswordInfo(string password, ByteConvertType byteConvertType, bool active)
        {
            this.Password = password;
            this.ByteConvertType = byteConvertType;
            this.Active = active;
        }

        public byte[] GetPasswordBytes()
        {
            try
            {
                switch (ByteConvertType)
                {
                    case ByteConvertType.Integer:
                        // Parses the text as an unsigned 64-bit number and returns its 8 bytes in
                        // the platform's byte order. Non-numeric, negative or too-large text
                        // throws and falls through to the null return.
                        return BitConverter.GetBytes(UInt64.Parse(Password));
                    case ByteConvertType.ASCIIString:
                        return Encoding.ASCII.GetBytes(Password);
                    case ByteConvertType.UnicodeString:
                        return Encoding.Unicode.GetBytes(Password);
                    case ByteConvertType.Hex:
                        {
                            string hexText = Password;
                            List<byte> byteList = new List<byte>();

                            // Reads two hex digits per step, e.g. "0A1F" gives {0x0A, 0x1F}. A
                            // trailing odd digit is skipped by the check below, and an invalid
                            // digit pair throws, so the method returns null.
                            for (int index = 0; index < hexText.Length; index += 2)
                            {
                                if (index + 1 < hexText.Length)
                                    byteList.Add(Convert.ToByte(hexText.Substring(index, 2), 16));
                            }
                            return byteList.ToArray();
                        }
                }
            }
            catch
            { }

            return null;
        }
    }
}
