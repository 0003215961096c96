namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Describes the source of the default value of a date field.
	/// </summary>
	public enum DefaultDateFieldSource
	{
		/// <summary>
		/// The current date.
		/// </summary>
		TodaysDate,

		/// <summary>
		/// A specific date.
		/// </summary>
		SpecificDate,

		/// <summary>
		/// The date of a date field in LiveLink.
		/// </summary>
		LiveLinkPrintDate,

		/// <summary>
		/// The value from a field in LiveLink.
		/// </summary>
		LiveLinkField
	}
}
