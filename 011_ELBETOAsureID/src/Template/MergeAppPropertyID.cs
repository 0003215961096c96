/*
 * Numbers the merge application properties as ushort codes running from 0x0000 through 0x000C,
 * each value distinct and in sequence.
 */
namespace ELBETO.AsureID.Template
{
    public enum MergeAppPropertyID : ushort
    {
        FormatType = 0x0000,
        SamUID = 0x0001,
        SamVerion = 0x0002,
        AvailCreds = 0x0003,
        CredLeft = 0x0004,
        CredUsed = 0x0005,
        SONumber = 0x0006,
        TimeOut = 0x0007,
        ExpectedCardType = 0x0008,
        RequireNewPwd = 0x0009,
        InitCardNum = 0x000A,
        CardNumFieldID = 0x000B,
        EncryptPassword = 0x000C
    }
}
