/*
 * Holds a date/time template field whose default can be the current time, a fixed stored date, or
 * one of the two LiveLink sources. That default can be shifted by a year, month and day-and-time
 * offset, applied in that order. AddOffSetValueToRecord picks where the offset is applied: when it
 * is true, GetDefaultValueWithOffset folds the offset into the default value; when it is false,
 * stored values stay as they are and GetFormattedDisplayValue shifts a copy through SetOffset at
 * display time. Several paths pass values through the "G" format, so defaults carry whole seconds.
 * CreateCloneReference carries every offset setting over to copies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.DataField
{
    public class FieldDate : TemplateField<DateTime?>
    {
        #region Constants

        public const int DEFAULT_MAX_CHARS = 32;

        /// <summary>
        /// Computed on every read rather than held as a constant. Formatting the current time with
        /// "G" and parsing it back in the current culture drops fractional seconds, so 10:15:30.789
        /// becomes 10:15:30.
        /// </summary>
        public static DateTime DEFAULT_VALUE
        {
            get { return DateTime.Parse(DateTime.Now.ToString("G")); }

        }

        /// <summary>
        /// Built on first read and cached in a static, so every caller shares, and can change, the
        /// same instance. The strings are .NET custom date formats, in which '/' and ':' are
        /// replaced by the current culture's date and time separators.
        /// </summary>
        public static SortedList<DateFormats, string> DateFormatTable
        {
            get
            {
                if (m_supportedDataFormatTable == null)
                {
                    m_supportedDataFormatTable = new SortedList<DateFormats, string>(10);
                    m_supportedDataFormatTable.Add(DateFormats.DayMonthYear, "dd/MM/yyyy");
                    m_supportedDataFormatTable.Add(DateFormats.MonthDayYear, "MM/dd/yyyy");
                    m_supportedDataFormatTable.Add(DateFormats.YearMonthDay, "yyyy/MM/dd");
                    m_supportedDataFormatTable.Add(DateFormats.MonthDayTwoDigitYear, "MM/dd/yy");
                    m_supportedDataFormatTable.Add(DateFormats.DayMonthTwoDigitYear, "dd/MM/yy");
                    m_supportedDataFormatTable.Add(DateFormats.TwoDigitYearMonthDay, "yy/MM/dd");
                    m_supportedDataFormatTable.Add(DateFormats.HourMinuteSecondAmPm, "h:mm:ss tt");
                    m_supportedDataFormatTable.Add(DateFormats.Hour24MinuteSecond, "HH:mm:ss");
                    m_supportedDataFormatTable.Add(DateFormats.MonthDayYearHourMinuteSecondAmPm, "MM/dd/yyyy h:mm:ss tt");
                    m_supportedDataFormatTable.Add(DateFormats.DayMonthYearHour24MinuteSecond, "dd/MM/yyyy HH:mm:ss");
                    m_supportedDataFormatTable.Add(DateFormats.YearShortMonthNameDay, "yyyyMMMdd");
                }
                return m_supportedDataFormatTable;
            }
        }

        static SortedList<DateFormats, string> m_supportedDataFormatTable = null;

        #endregion
        #region Private members

        /// <summary>
        /// The defaults give today's date with no shift, because all three offsets start at zero.
        /// </summary>
        private DefaultDateFieldSource m_DateType = DefaultDateFieldSource.TodaysDate;
        private DateOffsetType m_offsetType = DateOffsetType.After;
        private TimeSpan m_dateTimeOffset = TimeSpan.Zero;
        private int m_dateMonthOffset = 0;
        private int m_dateYearOffset = 0;
        /// <summary>
        /// When true, the offset is applied in GetDefaultValueWithOffset; when false, it is applied
        /// only while formatting for display. Within this class, only one of these paths shifts a
        /// value.
        /// </summary>
        public bool AddOffSetValueToRecord = false;

        #endregion

        #region Constructors
        
        public FieldDate() 
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldDate( uint id, ICardRecordManager cardRecordManager ) :
            base( id, cardRecordManager, DataFieldType.Date )
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldDate(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.Date, name)
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        #endregion

        #region Properties

        public DefaultDateFieldSource DefaultDateType
        {
            get { return m_DateType; }
            set { m_DateType = value; }
        }

        public DateOffsetType OffsetType
        {
            get { return m_offsetType; }
            set { m_offsetType = value; }
        }

      
        /// <summary>
        /// Left out of XML; the offset is persisted through DateDayAndTimeOffsetInMilliseconds
        /// instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan DateDayAndTimeOffset
        {
            get { return m_dateTimeOffset; } 
            set { m_dateTimeOffset = value; }
        }

        /// <summary>
        /// A serializable mirror of DateDayAndTimeOffset as a millisecond count, hidden from
        /// property browsers. For example, an offset of 1 day and 2 hours reads as 93,600,000.
        /// </summary>
        [Browsable(false)]
        public double DateDayAndTimeOffsetInMilliseconds
        {
            get { return DateDayAndTimeOffset.TotalMilliseconds; }
            set { DateDayAndTimeOffset = TimeSpan.FromMilliseconds(value); }
        }

        public int DateMonthOffset
        {
            get { return m_dateMonthOffset; }
            set { m_dateMonthOffset = value; }
        }

        public int DateYearOffset
        {
            get { return m_dateYearOffset; }
            set { m_dateYearOffset = value; }
        }

        #endregion

        #region Implementation of abstract methods

        public override int MaxChars
        {
            get
            {
                // The width comes from the length of the pattern, so "MM/dd/yyyy" gives 10; with
                // no Format the width is 32.
                return (Format != null) ? Format.Length : DEFAULT_MAX_CHARS;
            }
            set { /* Get only from Format string - cannot actually set it*/ }
        }

        public override int MinChars
        {
            get
            {
                return 0;
            }
            set { /* Get only from Format string - cannot actually set it*/ }
        }

        [XmlIgnore]
        public override object RawDefaultValue
        {
            get
            {
                // Only SpecificDate returns the stored value; every other source, including the
                // LiveLink ones, returns the current time on each read. The setter still stores
                // the value, so it survives a switch back to SpecificDate.
                if ((DefaultDateType == DefaultDateFieldSource.LiveLinkPrintDate) || 
                    (DefaultDateType == DefaultDateFieldSource.LiveLinkField))
                    return DEFAULT_VALUE;
                
                else if (DefaultDateType == DefaultDateFieldSource.SpecificDate)
                    return base.RawDefaultValue;
                
                else 
                    return DEFAULT_VALUE;
            }
            set
            {
                base.RawDefaultValue = value;
            }
        }

        /// <summary>
        /// When AddOffSetValueToRecord is false, this returns the same as the RawDefaultValue
        /// getter. When it is true, it starts from the stored date for SpecificDate or from the
        /// current time otherwise; for SpecificDate the stored value must be a DateTime, because it
        /// is unboxed directly.
        /// </summary>
        public DateTime GetDefaultValueWithOffset()
        {
			if (this.AddOffSetValueToRecord)
			{
                DateTime value;
                if (DefaultDateType == DefaultDateFieldSource.SpecificDate)
                    value = (DateTime)base.RawDefaultValue;
                else
                    value = DateTime.Now;

                try
                {
                    // Years, then months, then days and time, and the order changes results at
                    // month ends. In a non-leap year, Jan 30 plus one month and one day gives Feb
                    // 28 and then Mar 1. Adding the day first would give Jan 31 and then Feb 28.
                    if (OffsetType == DateOffsetType.After)
                    {
                        value = value.AddYears(this.DateYearOffset);
                        value = value.AddMonths(this.DateMonthOffset);
                        value = value.Add(this.DateDayAndTimeOffset);
                    }
                    else
                    {
                        // Before mirrors After: it negates the year and month counts and subtracts
                        // the span, in the same order.
                        value = value.AddYears(-this.DateYearOffset);
                        value = value.AddMonths(-this.DateMonthOffset);
                        value = value.Subtract(this.DateDayAndTimeOffset);
                    }
                }
                catch
                {
                    // A result beyond DateTime's range makes AddYears, AddMonths or Add throw, and
                    // the method then returns the stored default without any offset, whatever the
                    // source.
                    return (DateTime)base.RawDefaultValue;
                }
                // Passing through "G" removes fractional seconds, which matches DEFAULT_VALUE.
                return DateTime.Parse(value.ToString("G")); 
			}
            else
            {
                if ((DefaultDateType == DefaultDateFieldSource.LiveLinkPrintDate) ||
                    (DefaultDateType == DefaultDateFieldSource.LiveLinkField))
                    return DEFAULT_VALUE;

                else if (DefaultDateType == DefaultDateFieldSource.SpecificDate)
                    return (DateTime)base.RawDefaultValue;

                else
                    return DEFAULT_VALUE;
            }
        }
        public override string GetFormattedDisplayValue(DataFieldManager dataFieldManager)
        {
            DateTime? typedVal = GetTypedValue(dataFieldManager);
            // A missing value shows the base class's DefaultFormattedValue rather than an empty
            // string.
            if (!typedVal.HasValue)
            {
                return DefaultFormattedValue;
            }

            DateTime dataVal = typedVal.Value;
            // The shift happens here only when the offset is not already part of the default, so
            // it is not applied twice. It acts on a local copy, so the stored value stays
            // unchanged.
            if (!AddOffSetValueToRecord)
                SetOffset(ref dataVal);
            return FormatToSpecification(dataVal.ToString(Format));
        }

        public override string DefaultDisplayValue
        {
            get
            {
                // The LiveLink sources have no fixed default text, so null is returned.
                if (DefaultDateFieldSource.LiveLinkPrintDate == DefaultDateType ||
                    DefaultDateFieldSource.LiveLinkField == DefaultDateType)
                    return null;

                // Today's date is read fresh; any other source uses the typed default, whose Value
                // must be present. No offset is applied to this text.
                DateTime dateTime = ((int)(DefaultDateType) == (int)(DefaultDateFieldSource.TodaysDate)) ?
                    DEFAULT_VALUE : TypedDefaultValue.Value;
                return dateTime.ToString(this.Format);
            }
        }

        public override Type KeyType
        {
            get
            {
                return typeof(DateTime);
            }
        }

        /// <summary>
        /// Always DateTime, and the setter discards any assignment.
        /// </summary>
        public override FormatType FormatType
        {
            get
            {
                return FormatType.DateTime;
            }
            set
            {
            }
        }

        public override object GetUndefinedDisplayValue()
        {
            return DEFAULT_VALUE;
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            DateField dataFieldDefinition;
            if (this.DBName.Equals(string.Empty))
                dataFieldDefinition = new DateField(this.Name, this.ID);
            else
                dataFieldDefinition = new DateField(this.DBName, this.ID);

            dataFieldDefinition.AllowDuplicates = !IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;
        }

        public override object CreateCloneReference(uint uniqueID)
        {
            // Each date-specific setting is copied onto the clone made by the base class, so any
            // new setting in this class must be added here as well to reach copies.
            FieldDate newRef = (FieldDate)base.CreateCloneReference(uniqueID);
            newRef.DefaultDateType = this.DefaultDateType;
            newRef.OffsetType = this.OffsetType;
            newRef.DateYearOffset = this.DateYearOffset;
            newRef.DateMonthOffset = this.DateMonthOffset;
            newRef.DateDayAndTimeOffset = this.DateDayAndTimeOffset;
            newRef.AddOffSetValueToRecord = this.AddOffSetValueToRecord;
            return newRef;
        }
        #endregion

        #region Static Properties

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Returns a new list on each call; DateTime is the preferred type, as
                // PreferredDBType states.
                return new List<DbType>(new DbType[] { DbType.DateTime, DbType.Date });
            }
        }

        public static DbType PreferredDBType
        {
            get
            {
                return DbType.DateTime;
            }
        }
        #endregion

        /// <summary>
        /// Shifts in the same year, month, then day-and-time order as GetDefaultValueWithOffset. If
        /// the result overflows, the original value is restored, so the display shows the unshifted
        /// date instead of failing.
        /// </summary>
        private void SetOffset(ref DateTime dateTime)
        {
			DateTime oldDateTime = dateTime;
            try
            {
                if (this.OffsetType == DateOffsetType.After)
                {
                    dateTime = dateTime.AddYears(this.DateYearOffset);
                    dateTime = dateTime.AddMonths(this.DateMonthOffset);
                    dateTime = dateTime.Add(this.DateDayAndTimeOffset);
                }
                else
                {
                    dateTime = dateTime.AddYears(-this.DateYearOffset);
                    dateTime = dateTime.AddMonths(-this.DateMonthOffset);
                    dateTime = dateTime.Subtract(this.DateDayAndTimeOffset);
                }
            }
            catch
            {
                dateTime = oldDateTime;
            }
        }
    }
}
