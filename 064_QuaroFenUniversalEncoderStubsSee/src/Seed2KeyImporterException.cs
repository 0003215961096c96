/*
 * Defines the exception raised for SAM status errors and the byte- and ushort-backed enums used in
 * the key-import command and its error replies.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace QuaroFen.UniversalEncoder.Stubs.Seed2KeyImporter
{
    public class Seed2KeyImporterException : Exception
    {
        public Seed2KeyImporterStatus Status;
        /// <summary>
        /// The message comes from the status value's Description attribute.
        /// </summary>
        public Seed2KeyImporterException(Seed2KeyImporterStatus status) : base(Util.GetEnumDescription(status))
        {
            Status = status;
        }
    }

    /// <summary>
    /// The byte value is written directly into the command's algorithm field.
    /// </summary>
    public enum Seed2KeyEncryptionAlgo : byte
    {
        DES = 0x01,
        TripleDES_2Key = 0x02,
        AES = 0x03
    }

    public enum Seed2KeyPaddingType : byte
    {
        NoPadding = 0x00,
        PKCS7 = 0x01,
        Zeros = 0x02
    }

    /// <summary>
    /// sendToSam converts a two-byte error only when it equals one of these values.
    /// </summary>
    public enum Seed2KeyImporterStatus : ushort
    {
        [Description("Command Not supported")]
        COMMAND_NOT_SUPPORTED = 0xCF01,
        [Description("Format of the data sent to encoder was incorrect")]
        INVALID_INPUT_COMMAND = 0xCF02,
        [Description("Configuration of Encoder is invalid")]
        INVALID_CONFIGURATION = 0xCF04,

    }
}
