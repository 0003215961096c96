/*
 * Converts key names and text into the byte sequences a reader plays back, for two kinds of
 * reader: USB keyboard-wedge readers get HID usage codes and RS232 readers get ASCII bytes. Named
 * keys are looked up, ignoring case, in one table per reader kind. Any other single character
 * either goes through CharUSB or is taken as its own ASCII code. CharUSB derives a code by range
 * arithmetic for letters and digits and by position in fixed character strings for punctuation,
 * and puts the shift code first when the character needs it. Unsupported input throws
 * ArgumentException carrying the offending text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorvoLio
{
    /// <summary>
    /// Turns keystroke names ("ENTER", "TAB", "F1", "COMMA", a single character) and credential text
    /// into the codes a reader plays back: USB keyboard-wedge readers send HID usage codes (a shifted
    /// character is preceded by the left-shift code 0xE1), RS232 readers send ASCII.
    /// </summary>
    internal static class KeyStroke
    {
        /// <summary>
        /// Sent before the code of any character that needs shift.
        /// </summary>
        private const byte LeftShift = 0xE1;

        /// <summary>
        /// Names match without regard to case, so "enter", "Enter" and "ENTER" give the same code.
        /// </summary>
        private static readonly Dictionary<string, byte> s_namedUSB = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
        {
            { "ENTER", 0x28 }, { "ESC", 0x29 }, { "BACKSPACE", 0x2A }, { "TAB", 0x2B }, { "SPACE", 0x2C }, { "COMMA", 0x36 },
            { "F1", 0x3A }, { "F2", 0x3B }, { "F3", 0x3C }, { "F4", 0x3D }, { "F5", 0x3E }, { "F6", 0x3F },
            { "F7", 0x40 }, { "F8", 0x41 }, { "F9", 0x42 }, { "F10", 0x43 }, { "F11", 0x44 }, { "F12", 0x45 },
            { "RIGHT", 0x4F }, { "LEFT", 0x50 }, { "DOWN", 0x51 }, { "UP", 0x52 }
        };

        /// <summary>
        /// The RS232 table has no function or arrow keys, and LF exists only here.
        /// </summary>
        private static readonly Dictionary<string, byte> s_namedRS232 = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
        {
            { "ENTER", 0x0D }, { "LF", 0x0A }, { "ESC", 0x1B }, { "BACKSPACE", 0x08 }, { "TAB", 0x09 }, { "SPACE", 0x20 }, { "COMMA", 0x2C }
        };

        /// <summary>
        /// Unshifted and shifted characters of the US keyboard, in HID usage order from 0x2D (0x32 is the non-US key).
        /// </summary>
        private const string Punct = "-=[]\\\0;'`,./";
        private const string ShiftedPunct = "_+{}|\0:\"~<>?";

        public static object[] EnumKeyCodeUSB()
        {
            // The key names in dictionary order, boxed as objects.
            return s_namedUSB.Keys.ToArray<object>();
        }

        public static object[] EnumKeyCodeRS232()
        {
            return s_namedRS232.Keys.ToArray<object>();
        }

        public static List<byte> ParseOneKeyStrokeUSB(string keyStroke)
        {
            byte code;
            // Only the lookup trims the text. The single-character test uses the untrimmed text,
            // so " " misses the names, has length 1, and becomes the space code through CharUSB.
            if (s_namedUSB.TryGetValue(keyStroke.Trim(), out code))
                return new List<byte> { code };
            if (keyStroke.Length == 1)
                return CharUSB(keyStroke[0]);
            throw new ArgumentException(keyStroke);
        }

        public static List<byte> ParseOneKeyStrokeRS232(string keyStroke)
        {
            byte code;
            if (s_namedRS232.TryGetValue(keyStroke.Trim(), out code))
                return new List<byte> { code };
            // Only 7-bit characters pass; "é" or any longer unknown name throws.
            if (keyStroke.Length == 1 && keyStroke[0] < 0x80)
                return new List<byte> { (byte)keyStroke[0] };
            throw new ArgumentException(keyStroke);
        }

        public static List<byte> ParseStringUSB(string text)
        {
            return text.SelectMany(c => CharUSB(c)).ToList();
        }

        public static List<byte> ParseStringRS232(string text)
        {
            // Each character goes through the single-key parser. A space trims to nothing, misses
            // the names, and is still sent as its own byte because the length test uses the
            // untrimmed text.
            return text.SelectMany(c => ParseOneKeyStrokeRS232(c.ToString())).ToList();
        }

        private static List<byte> CharUSB(char c)
        {
            char lower = char.ToLowerInvariant(c);
            // IsUpper sets shift for capital letters; the symbol branches below set it themselves.
            bool shift = char.IsUpper(c);
            int code;
            // Example: 'C' lowers to 'c', so code = 0x04 + 2 = 0x06 with shift set, giving {0xE1,
            // 0x06}.
            if (lower >= 'a' && lower <= 'z')
                code = 0x04 + (lower - 'a');
            else if (c >= '1' && c <= '9')
                code = 0x1E + (c - '1');
            else if (c == '0')
                code = 0x27;
            else if ("!@#$%^&*(".IndexOf(c) >= 0)
            {
                // Shifted digit symbols share the digit codes: '!' is at index 0 and gives 0x1E,
                // the same code as '1', and ')' shares 0x27 with '0'.
                code = 0x1E + "!@#$%^&*(".IndexOf(c);
                shift = true;
            }
            else if (c == ')')
            {
                code = 0x27;
                shift = true;
            }
            else if (c == ' ')
                code = 0x2C;
            else if (Punct.IndexOf(c) >= 0)
                code = 0x2D + Punct.IndexOf(c);
            else if (ShiftedPunct.IndexOf(c) >= 0)
            {
                // Each symbol sits at the same position as its unshifted partner: '?' is at index
                // 11, so 0x2D + 11 = 0x38, the code '/' gets unshifted.
                code = 0x2D + ShiftedPunct.IndexOf(c);
                shift = true;
            }
            else
                throw new ArgumentException(c.ToString());
            // Two bytes for a shifted character and one otherwise.
            return shift ? new List<byte> { LeftShift, (byte)code } : new List<byte> { (byte)code };
        }
    }
}
