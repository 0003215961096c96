/*
 * Enumerations here name numeric codes for credentials, PIN check results, keystroke phases,
 * reader connections and property identifiers; each member is given an explicit value.
 */
namespace NorvoLio
{
    internal enum CredentialID
    {
        Credential1 = 0x0001,
        Credential2 = 0x0002,
        Credential3 = 0x0003,
        CardGone = 0x0003,
    }

    internal enum PinStatus
    {
        Unknown = 0x0000,
        Pass = 0x0001,
        NotPass = 0x0002
    } ;

    internal enum KeyStrokesID
    {
        NA = 0x0000,
        PreKeyStrokes = 0x0001,
        Data = 0x0002,
        PostKeyStrokes = 0x0003,
    }
    internal enum ReaderType
    {
        USB = 0x0000,
        RS232 = 0x0001,
        /// <summary>
        /// KeyboardWedge takes the value of USB (0), so the two compare equal once stored as a
        /// number.
        /// </summary>
        KeyboardWedge = USB
    } ;


    public enum PropertyID
    {
        ReaderType = 0x0001,
        CredSig = 0x0002,
    }
}
