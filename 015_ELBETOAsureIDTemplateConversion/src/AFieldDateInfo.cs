using System;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template;


namespace ELBETO.AsureID.TemplateConversion
{
	public class AFieldDateInfo: AFieldDataInfo
	{
		// date formats - this can't use the constants defined in ACardDefs.cs, because they
		// clash with the constants defined in this interface.
		// I'm taking away the MM/dd/yy because I really don't think
		// v4.x would ever use it. This is causing conflicts between AtalasoftDateFormats since
		// AtalasoftDateFormat.ShortDate is m/dd/yy, which then gets converted to mm/dd/yy
		public enum DateFormatValue : int
		{
			YYYYMMDD = 0, // yyyy/MM/dd
			DDMMYYYY = 1, // dd/MM/yyyy
			MMDDYYYY = 2, // MM/dd/yyyy
			DDMMYY = 3, // dd/MM/yy
			MMDDYY = 4, // MM/dd/yy
			YYMMDD = 5, // yy/mm/dd
			AFieldDateLAST_FORMAT = 6,
			hhmmss = 128
		}

		////////////////
		//// variables
		protected double m_v = 0;

		private byte format;
		private bool bToday = false;
		private short incY = 0;
		private short incM = 0;
		private short incD = 0;
		private bool bBefore = false;

		//////////////////////////////////////////////////////////////////////////////////////
		public override int FromBuffer(byte[] inBuffer)
		{
			int offset = base.FromBuffer(inBuffer);
			if (offset == -1)
			{
				return -1;
			}

			m_v = ACardDefs.GetBufferData<double>(inBuffer, ref offset);
			format = inBuffer[offset++];
			bToday = (inBuffer[offset++] == 0) ? false : true;
			incY = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
			incM = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
			incD = ACardDefs.GetBufferData<short>(inBuffer, ref offset);
			bBefore = (inBuffer[offset++] == 0) ? false : true;

			m_bufferLength = offset;
			return offset;
		} // end of FromBuffer

		///////////////////////////////////////////////////////////////////////////////////
		public override ITemplateObjectVisual ToTemplateObject()
		{
			// Always a new text object, so a date field is never taken from a referenced field's
			// object.
			m_templateObject = new TemplateObjectText();
			TemplateObjectText txtAgent = (TemplateObjectText)m_templateObject;
			base.ToTemplateObject();
			if (!IsReferenceField && txtAgent.Field != null)
			{
				// This cast assumes the data field created for a Date type is a FieldDate.
				FieldDate text = (FieldDate) txtAgent.Field.InternalDataField;
				text.Name = this.name;
				// load default value
				if (m_v > 0)
				{
					text.DefaultDateType = DefaultDateFieldSource.SpecificDate;
					text.TypedDefaultValue = DateTime.FromOADate(m_v);
				}
				else
					text.DefaultDateType = DefaultDateFieldSource.Disabled;
				// load format
				text.Format = GetDateFormat(this.format); // DateTimePickerFormat.

				int mul = 1;
				// bBefore turns all three offsets negative. For example, incY=2 with bBefore gives
				// -2 years.
				if (this.bBefore)
					mul = -1;
				text.DateYearOffset = this.incY * mul;
				text.DateMonthOffset = this.incM * mul;
				text.DateDayAndTimeOffset = new TimeSpan(this.incD * mul, 0, 0, 0);
				// Added loading of default value to if possible. Atalasoft v7 seems to have trouble
				// with date defaults, so we always set it to today in case of failure.
				if (m_defValue != "")
				{
					DateTime d = DateTime.Today;
					try
					{
						// This assigns the bool parse result. The assignment after the try
						// replaces it with the parsed date, or today if parsing failed.
						text.RawDefaultValue = DateTime.TryParse(m_defValue, out d);
					}
					catch
					{
					}
					text.RawDefaultValue = d;
				}

				// ok, this is the awkward area. consider this default date value priority (overrides all previous settings):
				// 1) Draw date - atalasoft date value? defaulted to today
				// 2) Current system time
				// 3) MM/dd/yy string - force atalasoft DateFormat to use this particular format
				// 4) yy/mm/ddTHH:mm:ss.millssZ - ODBC format
				// 5) Double, OLE automation format
				// 6) dmy plus a time of day
				// 7) ODBC canonical (YYYY-MM-DD, with a 24 hour clock)*

				text.RawDefaultValue = DateTime.FromOADate(m_v);
			}
			return m_templateObject;
		} // end of ToTemplateObject

		private static String GetDateFormat(byte format)
		{
			// Only the low four bits select the format, so a flag in the high bits, such as hhmmss
			// = 128, is ignored.
			switch ((DateFormatValue) (format & 15))
			{
				case DateFormatValue.YYYYMMDD:
					return "yyyy/MM/dd";
				case DateFormatValue.DDMMYYYY:
					return "dd/MM/yyyy";
				case DateFormatValue.MMDDYYYY:
					return "MM/dd/yyyy";
				// Two-digit-year MMDDYY and DDMMYY are widened to a four-digit year. Unknown values
				// fall through to MM/dd/yyyy.
				case DateFormatValue.DDMMYY:
					return "dd/MM/yyyy";
				case DateFormatValue.MMDDYY:
					return "MM/dd/yyyy";
				case DateFormatValue.YYMMDD:
					return "yy/MM/dd";
			}
			return "MM/dd/yyyy";
		}
	};
}
