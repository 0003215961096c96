namespace ELBETO.AsureID.Template.DataField
{
	/// <summary>
	/// Constants the describe the formatting of a date.
	/// </summary>
	public enum DateFormats
	{
		/// <summary>
		/// 24-hour time-of-day format.
		/// </summary>
		Hour24MinuteSecond,

		/// <summary>
		/// 12-hour time-of-day format.
		/// </summary>
		HourMinuteSecondAmPm,

		/// <summary>
		/// Two digit year format.
		/// </summary>
		TwoDigitYearMonthDay,

		/// <summary>
		/// Four digit year format.
		/// </summary>
		YearMonthDay,

		/// <summary>
		/// Short name year format.
		/// </summary>
		YearShortMonthNameDay,

		/// <summary>
		/// Four digit year format.
		/// </summary>
		MonthDayTwoDigitYear,

		/// <summary>
		/// Short name year format.
		/// </summary>
		MonthDayYear,

		/// <summary>
		/// Date, time format.
		/// </summary>
		MonthDayYearHourMinuteSecondAmPm,

		/// <summary>
		/// Two digit year format.
		/// </summary>
		DayMonthTwoDigitYear,

		/// <summary>
		/// Four digit year format.
		/// </summary>
		DayMonthYear,

		/// <summary>
		/// Short name year format.
		/// </summary>
		DayMonthYearHour24MinuteSecond
	}
}
