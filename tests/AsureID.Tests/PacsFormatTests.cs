/*
 * Builds a 26-bit card format in a temporary file, loads it through CDFFileParser, and checks that
 * the parsed fields, the format parameters, the bits encoded from a facility code and card number,
 * and the decode of those bits all agree. Load26Bit writes and deletes the file around each load,
 * so every test parses its own copy and nothing stays on disk.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ELBETO.PACSFormat;
using Xunit;

namespace AsureID.Tests
{
    public class PacsFormatTests
    {
        // The standard 26-bit format: even parity, 8-bit facility code, 16-bit card number, odd parity,
        // behind lead unused positions of the output mask.
        private static CDFFileParser Load26Bit(int lead = 22)
        {
            var lines = new List<string> { "Standard 26", "6", "15", "110", "A", "0", "2", "B", "2", "0", "0", "" };
            lines.Add("Facility,0,255,MSB,BIN");
            lines.Add("Card,1,65535,MSB,BIN");
            lines.AddRange(Enumerable.Repeat("", 6));
            // The layout row is lead + 26 characters long; the two parity rows below mark which
            // data bits each parity bit covers: E over the first 12 data positions, O over the
            // last 12.
            lines.Add(new string('.', lead) + "P" + new string('A', 8) + new string('B', 16) + "P");
            lines.Add(new string('.', 48));
            lines.Add(new string('.', lead) + "E" + new string('X', 12) + new string('.', 13));
            lines.Add(new string('.', lead + 13) + new string('X', 12) + "O");
            lines.AddRange(Enumerable.Repeat("", 6));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cdf");
            try
            {
                File.WriteAllLines(path, lines);
                return CDFFileParser.LoadFile(path);
            }
            finally
            {
                // The file is deleted whether or not LoadFile throws.
                File.Delete(path);
            }
        }

        [Fact]
        public void CdfFileParsesIntoItsFields()
        {
            CDFFileParser cdf = Load26Bit();
            Assert.Equal("Standard 26", cdf.CustomerName);
            Assert.Equal(new System.DateTime(2010, 6, 15), cdf.CreationDate);
            Assert.Equal("B", cdf.CardNrField);
            Assert.Equal(8, cdf.GetFieldDefinition('A').BitCount);
            Assert.Equal(65535ul, cdf.GetFieldDefinition('B').Maxval);
            // No field line uses C, so its definition comes back not defined.
            Assert.False(cdf.GetFieldDefinition('C').IsDefined);

            string error;
            List<FormatParameter> ps = FormatUtils.GetFormatFieldInfo(cdf, out error);
            // The parameters follow the field lines in order, and the field the header names as
            // the card number field comes out as the card id parameter.
            Assert.Equal(new[] { "Facility", "Card" }, ps.Select(p => p.ParamName));
            Assert.Equal(FormatParamType.NonCardIdList, ps[0].ParamType);
            Assert.Equal(FormatParamType.CardId, ps[1].ParamType);
            Assert.True(ps[1].IsCardNumber);
        }

        [Fact]
        public void EncodedBitsCarryTheParityAndDecodeBack()
        {
            CDFFileParser cdf = Load26Bit();
            bool[] bits = FormatUtils.GeneratePACBits(cdf, new List<ulong> { 123, 4567 });
            // Worked through: 123 is 01111011 and 4567 is 0001000111010111; the first 12 data bits
            // hold seven ones, so the even parity bit is 1, and the last 12 also hold seven, so
            // the odd parity bit is 0, giving 1 + 01111011 + 0001000111010111 + 0.
            Assert.Equal("10111101100010001110101110", string.Concat(bits.Select(b => b ? '1' : '0')));

            string error;
            IDictionary<string, ulong> values = FormatUtils.ParseFormatDataBits(bits, cdf, out error);
            Assert.Equal(string.Empty, error);
            Assert.Equal(123ul, values["Facility"]);
            Assert.Equal(4567ul, values["Card"]);
        }

        [Fact]
        public void AFormatWhoseBitsStartAtTheSecondPositionKeepsThemAll()
        {
            bool[] bits = FormatUtils.GeneratePACBits(Load26Bit(1), new List<ulong> { 123, 4567 });
            // A lead of one gives the same 26 bits as a lead of 22, because the unused lead
            // positions never reach the output.
            Assert.Equal("10111101100010001110101110", string.Concat(bits.Select(b => b ? '1' : '0')));
        }

        [Fact]
        public void ValueOutOfTheFieldRangeGivesNoBits()
        {
            // 0 lies outside the Card field's range, declared from 1 to 65535 in its field line,
            // so the result holds no bits.
            Assert.Empty(FormatUtils.GeneratePACBits(Load26Bit(), new List<ulong> { 123, 0 }));
        }
    }
}
