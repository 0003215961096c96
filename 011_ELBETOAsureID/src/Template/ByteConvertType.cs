namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// How a key or password string is turned into bytes.
	/// </summary>
	public enum ByteConvertType
	{
		ASCIIString = 0,
		UnicodeString = 1,
		Hex = 2,
		Integer = 3,
		ByteArray = 4,

		// Names callers use for the values above.
		AsciiString = ASCIIString,
		HexString = Hex,
		DecString = Integer
	}
}
