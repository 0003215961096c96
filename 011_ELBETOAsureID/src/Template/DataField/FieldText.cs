/*
 * A string template field, 50 characters long by default, that may offer a picklist of fixed
 * entries with an optional null entry and may mask its text as a password. GetPicklist builds the
 * entries shown and puts the null entry's resource text last. GetKeyValueFromDisplayedValue turns
 * that text back into null, so picking the null entry stores no value. CreateDataFieldDefinition
 * makes the text column, sized by MaxChars, and clone references carry the masking and Unicode
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// A text template field; it may offer a picklist of entries and may hide its characters as a
    /// password.
    /// </summary>
    public class FieldText : TemplateField<string>, IMaskableField
    {
        #region Constants & Statics

        public const string DEFAULT_VALUE = "";

        public const int DEFAULT_MAX_CHARS = 50;

        #endregion
        #region Private Members

        /// <summary>
        /// These are the backing fields for the picklist overrides. The list starts empty and both
        /// permissions start off, so a new field offers no entries and no null choice.
        /// </summary>
        private bool m_usePicklist = false;
        private List<string> m_picklist = new List<string>();
        private bool m_picklistAllowNullValue = false;
        private bool m_picklistAllowTyping = false;

        #endregion
        #region Constructors

        /// <summary>
        /// Each constructor sets the default to the empty string and MaxChars to 50, so a new
        /// column gets size 50 unless MaxChars is changed.
        /// </summary>
        public FieldText()
        {
            RawDefaultValue = DEFAULT_VALUE;
            MaxChars = DEFAULT_MAX_CHARS;
        }

        public FieldText(uint id, ICardRecordManager cardRecordManager) :
            base(id, cardRecordManager, DataFieldType.Text)
        {
            RawDefaultValue = DEFAULT_VALUE;
            MaxChars = DEFAULT_MAX_CHARS;
        }

        public FieldText(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.Text, name)
        {
            RawDefaultValue = DEFAULT_VALUE;
            MaxChars = DEFAULT_MAX_CHARS;
        }

        #endregion
        #region Properties

        public bool MaskPasswordChars { get; set; }

        /// <summary>
        /// A smart card encodes the text as two-byte Unicode characters rather than one byte each.
        /// </summary>
        public bool SmartCardEncodeAsUnicodeChars { get; set; }

        public override bool SupportsPicklist
        {
            // Text fields report picklist support; whether a picklist is actually used depends on
            // UsePicklist.
            get { return true; }
        }

        public override bool UsePicklist
        {
            get { return m_usePicklist; }
            set { m_usePicklist = value; }
        }

        public override List<string> Picklist
        {
            get { return m_picklist; }
            // A null list is replaced with an empty one, so Picklist never returns null after
            // being set.
            set { m_picklist = value ?? new List<string>(); }
        }

        public override bool PicklistAllowNullValue
        {
            get { return m_picklistAllowNullValue; }
            set { m_picklistAllowNullValue = value; }
        }

        public override bool PicklistAllowTyping
        {
            get { return m_picklistAllowTyping; }
            set { m_picklistAllowTyping = value; }
        }

        #endregion
        #region Implementation of abstract methods

        public override List<string> GetPicklist(bool getNull)
        {
            // Copies the list, so adding the null entry never changes the stored Picklist. With
            // entries A and B, PicklistAllowNullValue on and getNull true, the result is A, B and
            // then the null text; with either flag off it is just A, B.
            List<string> picklist = new List<string>(Picklist);
            if (PicklistAllowNullValue & getNull)
            {
                picklist.Add(Resources.PicklistNullValue);
            }
            return picklist;
        }

        public override object GetKeyValueFromDisplayedValue(object displayedValue)
        {
            // Only when PicklistAllowNullValue is on does the null entry text map back to null.
            // Otherwise that text is returned unchanged like any other value. A null input is
            // returned as null.
            if (PicklistAllowNullValue && displayedValue != null && displayedValue.Equals(Resources.PicklistNullValue))
            {
                return null;
            }
            return displayedValue;
        }

        public override object GetUndefinedDisplayValue()
        {
            return DEFAULT_VALUE;
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            TextField dataFieldDefinition = new TextField(DBName.Equals(string.Empty) ? Name : DBName, ID);
            // Size is set only for a positive MaxChars; 0 or less leaves the size TextField gives
            // by default.
            if (MaxChars > 0)
                dataFieldDefinition.Size = MaxChars;
            // A unique field makes a column that disallows duplicate values.
            dataFieldDefinition.AllowDuplicates = !IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;
        }

        public override object CreateCloneReference(uint uniqueID)
        {
            // Copies the masking and Unicode flags onto the clone reference built by the base
            // class.
            FieldText newRef = (FieldText)base.CreateCloneReference(uniqueID);
            newRef.MaskPasswordChars = this.MaskPasswordChars;
            newRef.SmartCardEncodeAsUnicodeChars = this.SmartCardEncodeAsUnicodeChars;
            return newRef;
        }

        #endregion
        #region Static Properties

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Fixed-length and ANSI string columns can also hold the text; a new list is built
                // on each call.
                return new List<DbType>(new DbType[] { DbType.String, DbType.AnsiString, DbType.StringFixedLength, DbType.AnsiStringFixedLength });
            }
        }

        public static DbType PreferredDBType
        {
            get
            {
                return DbType.String;
            }
        }

        #endregion
    }
}
