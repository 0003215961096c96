using System;
using System.Collections.Generic;

using ELBETO.AsureID.Data;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Provides basic properties for template data fields.
    /// </summary>
    public interface ITemplateField
    {
        /// <summary>
        /// Returns the object to its initial state.
        /// </summary>
        void Clear(DataFieldManager dataFieldManager);

        /// <summary>
        /// Numeric identity of the field; Name is its display and lookup key.
        /// </summary>
        uint ID
        {
            get;
            set;
        }

        String Name
        {
            get;
            set;
        }

        DataFieldType FieldType
        {
            get;
        }

        /// <summary>
        /// Internal fields are used by the application rather than entered by users.
        /// </summary>
        bool IsInternal
        {
            get;
            set;
        }

        /// <summary>
        /// Key and unique flags constrain values across records in the backing table.
        /// </summary>
        bool IsKeyField
        {
            get;
            set;
        }

        bool IsUnique
        {
            get;
            set;
        }

        bool IsReadOnlyField
        {
            get;
            set;
        }

        bool IsMandatory
        {
            get;
            set;
        }

        /// <summary>
        /// A picklist is only used when SupportsPicklist is true.
        /// </summary>
        bool UsePicklist
        {
            get;
            set;
        }

        bool SupportsPicklist
        {
            get;
        }

        /// <summary>
        /// Allows an empty value in the picklist; GetPicklist takes a flag that controls whether a
        /// null entry is included.
        /// </summary>
        bool PicklistAllowNullValue
        {
            get;
            set;
        }

        bool PicklistAllowTyping
        {
            get;
            set;
        }

        List<string> Picklist
        {
            get;
            set;
        }

        bool ChildBind
        {
            get;
            set;
        }

        bool MasterBind
        {
            get;
            set;
        }

        /// <summary>
        /// Prefix and Suffix only apply when their Use flags are set.
        /// </summary>
        bool UsePrefix
        {
            get;
            set;
        }

        String Prefix
        {
            get;
            set;
        }

        bool UseSuffix
        {
            get;
            set;
        }

        String Suffix
        {
            get;
            set;
        }

        /// <summary>
        /// Padding characters only apply when their Use flags are set.
        /// </summary>
        bool UseUnusedSpaceChar
        {
            get;
            set;
        }

        char UnusedSpaceChar
        {
            get;
            set;
        }

        bool UseUnusedTrailingChar
        {
            get;
            set;
        }

        char UnusedTrailingChar
        {
            get;
            set;
        }

		/// <summary>
		/// Maximum number of characters allowed in the the field.
		/// </summary>
        int MaxChars
        {
            get;
            set;
        }

		/// <summary>
		/// Minimum number of charactes required by the field.
		/// </summary>
        int MinChars
        {
            get;
            set;
        }

		/// <summary>
		/// Characters can be forced to upper or lower case.
		/// </summary>
        ForcedCharacterCase ForcedCase
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the type of data used by the field.
        /// </summary>
        Type KeyType { get; }

        /// <summary>
        /// Gets the default type used for displaying the data.
        /// </summary>
        Type DisplayType { get; }

        /// <summary>
        /// Gets the data for the field (may or may not be formatted).
        /// </summary>
        /// <param name="dataFieldManager">Manages the DataField which pertains to this template field.</param>
        /// <returns>The display value.</returns>
        Object GetDisplayValue(DataFieldManager dataFieldManager);

        /// <summary>
        /// Gets the raw data value for the field as represented in the backing store.
        /// </summary>
        /// <param name="dataFieldManager">Manages the DataField which pertains to this template field.</param>
        /// <returns>The raw value.</returns>
        Object GetRawValue(DataFieldManager dataFieldManager);

        /// <summary>
        /// Sets the raw data value as represented in the backing store for the field.
        /// </summary>
        /// <param name="dataFieldManager">Manages the DataField which pertains to this template field.</param>
        /// <param name="objVal">Raw value to set.</param>
        void SetRawValue(DataFieldManager dataFieldManager, Object objVal);

        /// <summary>
        /// RawDefaultValue is in the storage form; DefaultDisplayValue and DefaultFormattedValue
        /// are derived for display.
        /// </summary>
        Object RawDefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// Format is read according to FormatType, for example as a date pattern or regex.
        /// </summary>
        String Format
        {
            get;
            set;
        }

        FormatType FormatType
        {
            get;
            set;
        }

        /// <summary>
        /// Retrieves a formatted representation of the value.
        /// </summary>
        string GetFormattedDisplayValue(DataFieldManager dataFieldManager);

        String DefaultDisplayValue
        {
            get;
        }

        String DefaultFormattedValue
        {
            get;
        }

        /// <summary>
        /// Card record manager and data sources locate where the raw value is stored.
        /// </summary>
        ICardRecordManager CardRecordManager
        {
            get;
            set;
        }

        DataSource DataSource
        {
            get;
            set;
        }

        /// <summary>
        /// Extra sources the field may read from besides DataSource.
        /// </summary>
        DataSource[] AlternateDataSources
        {
            get;
        }

        /// <summary>
        /// TableName and DBName name the storage location of the column.
        /// </summary>
        String TableName
        {
            get;
            set;
        }

        String DBName
        {
            get;
            set;
        }

        /// <summary>
        /// Peforms primary data integrity checks to ensure the sanctity of the field's properties.
        /// </summary>
        /// <returns>Boolean indiciating results of integrity checks.</returns>
        bool CheckDataBindings();

        /// <summary>
        /// Builds the definition used to create the underlying data field.
        /// </summary>
        IDataFieldDefinition CreateDataFieldDefinition();
        /// <summary>
        /// True when this field is a clone belonging to the given template table.
        /// </summary>
        bool IsClonedField(String templateTableName);

        /// <summary>
        /// Converts a shown value, for example a picklist entry, back into its stored key.
        /// </summary>
        Object GetKeyValueFromDisplayedValue(Object displayedValue);
        List<string> GetPicklist(bool getNull);
        /// <summary>
        /// Value shown when the field has no data.
        /// </summary>
        Object GetUndefinedDisplayValue();
        /// <summary>
        /// Clone reference keyed by a caller-supplied unique ID.
        /// </summary>
        object CreateCloneReference(uint uniqueID);
        /// <summary>
        /// Raised when Name changes.
        /// </summary>
        event EventHandler OnNameChanged;
    }
}
