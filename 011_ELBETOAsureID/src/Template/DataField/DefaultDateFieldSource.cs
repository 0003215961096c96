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
		LiveLinkField,

		/// <summary>
		/// No default date.
		/// </summary>
		None,

		/// <summary>
		/// The date the print job starts.
		/// </summary>
		JobStart,

		/// <summary>
		/// The print date, written in the field's own format.
		/// </summary>
		PrintDateWithCustomFormat,

		/// <summary>
		/// The date the card is laser engraved.
		/// </summary>
		UpdateOnLaserEngraveDate,

		// Names callers use for the sources above.
		Today = TodaysDate,
		Printing = LiveLinkPrintDate,
		PrintDate = LiveLinkPrintDate,
		Disabled = None
	}
}
