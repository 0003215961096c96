namespace ELBETO.UniversalProgrammer.Base
{
	/// <summary>
	/// Explicit numbering; append new types after FormatPICC so existing values keep their meaning.
	/// </summary>
	public enum WorkInstructionType : int
	{
        Read = 0,
		Write = 1,
        RollKeys = 2,
        MoveGenuineSo = 3,
        DeleteApplication = 4,
        FormatPICC = 5
	}
}
