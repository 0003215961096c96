using System;

namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Describes the various formats for a data field.
	/// Used to drive which formatting controls the user interface will display.
	/// </summary>
	public enum FormatType
	{
		/// <summary>
		/// Format is based on a date template.
		/// </summary>
		DateTime,

		/// <summary>
		/// Format is based on a regex pattern.
		/// </summary>
		RegEx,

		/// <summary>
		/// Format is based on a DataFormatString 
		/// </summary>
		Numeric,

		/// <summary>
		/// Specifies that the raw date should be converted to hexadecimal formatted value.
		/// </summary>
		HexNumber,

		/// <summary>
		/// Other names callers use for <see cref="HexNumber"/>.
		/// </summary>
		Hex = HexNumber,
		HEX = HexNumber,
		HexNumeric = HexNumber,

		/// <summary>
		/// Other names callers use for <see cref="RegEx"/> (text field formats are regex patterns).
		/// </summary>
		Regex = RegEx,
		CHARS = RegEx,
		Custom = RegEx,

		/// <summary>
		/// No format.
		/// </summary>
		None = 4
	}
}
