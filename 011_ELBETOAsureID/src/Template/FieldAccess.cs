namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// How an encoded field is accessed on the card.
	/// </summary>
	public enum FieldAccess
	{
		Read = 1,
		Write = 2,
		ReadWrite = 3,
		/// <summary>Written with a fixed value.</summary>
		Constant = 4,

		// Names callers use for the values above.
		ReadOnly = Read,
		WriteOnly = Write,
		Both = ReadWrite,
		Read_Write = ReadWrite
	}
}
