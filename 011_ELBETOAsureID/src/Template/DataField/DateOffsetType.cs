namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Describes the type of date offset.
	/// </summary>
	public enum DateOffsetType
	{
		/// <summary>
		/// Value is added before the date.
		/// </summary>
		Before,

		/// <summary>
		/// Value is added after the date.
		/// </summary>
		After,

		/// <summary>
		/// The name the card designer's field properties default to: the offset is added after the date.
		/// </summary>
		DaysAndTime = After
	}
}
