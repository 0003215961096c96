/*
 * Describes a Windows Forms control for editing a key set: callers read and set the key reference,
 * data, instruction and credential types and the reader name, and ValidateKeys reports whether the
 * keys pass.
 */
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
    public interface IKeySetControl
    {
        System.Windows.Forms.Control Control { get; }

        bool SkipKeySetForLegacyElbetoAccessApp { get; }

        EncoderKeyReference KeyRef { get; set; }

        IKeySet KeySet { get; set; }

        DataType DataType { get; set; }

        WorkInstructionType InstructionType { get; set; }

        CredentialType ElbetoAccessCredentialType { get; set; }

        string ReaderName { get; set; }

        bool ValidateKeys();
    }
}
