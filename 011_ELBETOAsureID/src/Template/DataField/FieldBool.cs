/*
 * Holds a boolean template field whose value is a bool and whose displayed text comes from a
 * format string split into at most two parts at '/'. The first part shows true and the second
 * shows false. GetBooleanString is the one mapping used by the picklist, the width calculation,
 * the default value and the display value, so all of them follow a change to Format together.
 * GetKeyValueFromDisplayedValue runs the mapping backwards, and CreateDataFieldDefinition
 * describes the field to the data layer as a boolean column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// The generic argument is Object, so values arrive boxed, and each reader below checks for a
    /// Boolean before casting.
    /// </summary>
    public class FieldBool : TemplateField<Object>
    {
        #region Constants & Statics

        public const bool DEFAULT_VALUE = false;

        public const int DEFAULT_MAX_CHARS = 0;

        public static string DEFAULT_FORMAT_STRING
        {
            get { return Resources.BooleanFieldDefaultFormatString; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// All three constructors set the same resource format and a false default, so a field
        /// starts the same way whichever constructor made it.
        /// </summary>
        public FieldBool()
        {
            Format = Resources.BooleanFieldDefaultFormatString;
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldBool(uint id, ICardRecordManager cardRecordManager) :
            base(id, cardRecordManager, DataFieldType.Bool)
        {
            Format = Resources.BooleanFieldDefaultFormatString;
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldBool(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.Bool, name)
        {
            Format = Resources.BooleanFieldDefaultFormatString;
            RawDefaultValue = DEFAULT_VALUE;
        }

        #endregion

        #region Statics

        /// <summary>
        /// Splits once on '/', drops empty parts, and takes part 0 for true and part 1 for false; a
        /// missing part gives an empty string. For example "Yes/No" gives "Yes" and "No", "Yes"
        /// alone gives "" for false, "A/B/C" gives "B/C" for false, and a null or empty format
        /// gives "" for both states.
        /// </summary>
        public static string GetBooleanString(bool boolState, string formatString)
        {
            if (formatString != null && formatString.Length > 0)
            {
                string[] formatList = formatString.Split("/".ToCharArray(), 2, StringSplitOptions.RemoveEmptyEntries);

                if (boolState && formatList.Length > 0)
                {
                    return formatList[0];
                }
                else if (!boolState && formatList.Length > 1)
                {
                    //we know that format[1] exists here
                    return formatList[1];
                }
            }
            return ("");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Built fresh on each read with false at index 0 and true at index 1, so edits to the
        /// returned list are not kept.
        /// </summary>
        public override List<string> Picklist
        {
            get
            {
                return new List<string>(new string[] { GetBooleanString(false, Format),
													   GetBooleanString(true, Format) });
            }
        }

        [XmlIgnore]
        public override bool SupportsPicklist
        {
            get { return true; }
        }

        public override bool UsePicklist
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Implementation of abstract methods
        
        public override int MaxChars
        {
            get
            {
                // Find the max string length of the two boolean string values
                int maxFalseStringLength = GetBooleanString(false, Format).Length;
                int maxTrueStringLength = GetBooleanString(true, Format).Length;

                // For example, with Format "True/False" the false string has 5 characters and the
                // true string has 4, so MaxChars is 5.
                return (maxFalseStringLength > maxTrueStringLength) ? maxFalseStringLength : maxTrueStringLength;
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

        public override string DefaultDisplayValue
        {
            get
            {
                // A default that is null or not a Boolean shows as an empty string instead of
                // failing on the cast.
                return TypedDefaultValue != null && TypedDefaultValue is Boolean ?
                    GetBooleanString((bool)TypedDefaultValue, this.Format) : "";
            }
        }

        public override Type KeyType
        {
            get
            {
                return typeof(Boolean);
            }
        }

        public override Type DisplayType
        {
            get
            {
                return typeof(string);
            }
        }

        public override Object GetDisplayValue(DataFieldManager dataFieldManager)
        {
            Object value = GetTypedValue(dataFieldManager);
            // Uses the same guard as DefaultDisplayValue, so a missing or non-Boolean stored value
            // displays as String.Empty.
            return ( (value != null) && (value is Boolean) ) ?
                GetBooleanString( (bool)value, Format) : String.Empty;
        }

        public override object GetUndefinedDisplayValue()
        {
            return DEFAULT_VALUE;
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            BooleanField dataFieldDefinition;
            // An empty DBName falls back to the template field name for the column, and DBName
            // must not be null because Equals is called on it.
            if (this.DBName.Equals(string.Empty))
                dataFieldDefinition = new BooleanField(this.Name, this.ID);
            else
                dataFieldDefinition = new BooleanField(this.DBName, this.ID);

            dataFieldDefinition.AllowDuplicates = !this.IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;

        }

        public override Object GetKeyValueFromDisplayedValue(Object displayedValue)
        {
            // Only text equal to the true string maps to true; any other text, including the false
            // string or unrecognised text, maps to false. displayedValue must be non-null because
            // ToString is called on it.
            return GetBooleanString(true, Format).Equals(displayedValue.ToString());
        }

        public override List<string> GetPicklist(bool getNull)
        {
            // The getNull flag is ignored, so a boolean picklist never gets a null entry.
            return Picklist;
        }
        #endregion

        #region Static Properties

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Returns a new list on each call, so callers can change it freely. Besides
                // Boolean, it accepts signed integer, unsigned integer and Decimal column types.
                return new List<DbType>(new DbType[] { DbType.Boolean, DbType.SByte, DbType.Int16, DbType.Int32,
                                                       DbType.Int64, DbType.UInt16, DbType.UInt32, DbType.UInt64,
                                                       DbType.Decimal });
            }
        }

        public static DbType PreferredDBType
        {
            get
            {
                return DbType.Boolean;
            }
        }
        #endregion

    }
}
