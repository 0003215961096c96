/*
 * Kinds of work instruction. Many names are aliases, so equal values can print under any of their
 * names.
 */
namespace ELBETO.UniversalProgrammer.Base
{
	public enum WorkInstructionType : int
	{
        Read = 0,
		Write = 1,
        RollKeys = 2,
        MoveGenuineSo = 3,
        DeleteApplication = 4,
        FormatPICC = 5,
        // Names the work-order callers use: appended after FormatPICC, or equal to the member they mean.
        Encode = Write,
        Erase = DeleteApplication,
        /// <summary>
        /// The explicit numbers skip 9, 13, 14, 16, 17, 20 and 21. This keeps the new values apart
        /// from the aliases of Read and Write.
        /// </summary>
        None = 6,
        CredentialValidateOnly = 7,
        AddOn = 8,
        Execute = Read,
        GeneratedData = 10,
        StoredData = 11,
        Test = 12,
        /// <summary>
        /// Read, Write and their aliases share 0 and 1. Code that branches on one of these names
        /// matches all of them.
        /// </summary>
        ReadBackCredential = Read,
        IClassReadBackCredential = Write,
        DiversifyCard = 15,
        CredentialReadAndValidate = Read,
        CredentialWrite = Write,
        EncodeTechnology = 18,
        Issuance = 19,
        ReadWrite = Write,
        ReadOnly = Read,
        ProgramCard = 22,
        ReadBack = Read
	}
}
