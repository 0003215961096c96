namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Describes the case options for a character field.
	/// </summary>
	public enum ForcedCharacterCase
	{
		/// <summary>
		/// No forced case.
		/// </summary>
		None,

		/// <summary>
		/// Upper case.
		/// </summary>
		Upper,

		/// <summary>
		/// Lower case.
		/// </summary>
		Lower
	}
}
