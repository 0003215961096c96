/*
 * A template data field holding a nullable 64-bit number whose default and undefined display value
 * is 0. Its settings become an Int64Field column definition. A sequence field makes that column
 * auto-increment from SequenceInitialValue in steps of SequenceInterval, and a unique field
 * disallows duplicates. A clone reference keeps the seed and step but is never itself a sequence.
 * The static lists name the database column types that can hold the value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// A 64-bit number template field; as a sequence, the card database numbers new records from
    /// SequenceInitialValue in steps of SequenceInterval.
    /// </summary>
    public class FieldNum64 : TemplateField<long?>
    {
        #region Constants

        public const long DEFAULT_VALUE = 0;

        /// <summary>
        /// Digits of the largest 64-bit number.
        /// </summary>
        public const int DEFAULT_MAX_CHARS = 19;

        #endregion
        #region Constructors

        /// <summary>
        /// Every constructor sets the default to 0, boxed from long?, which matches the field's
        /// value type.
        /// </summary>
        public FieldNum64()
        {
            RawDefaultValue = (long?)DEFAULT_VALUE;
        }

        public FieldNum64(uint id, ICardRecordManager cardRecordManager) :
            base(id, cardRecordManager, DataFieldType.Number64)
        {
            RawDefaultValue = (long?)DEFAULT_VALUE;
        }

        public FieldNum64(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.Number64, name)
        {
            RawDefaultValue = (long?)DEFAULT_VALUE;
        }

        #endregion
        #region Properties

        public bool IsSequence { get; set; }

        /// <summary>
        /// The chip technologies (iCLASS SE, mini) give their start numbers as ulong.
        /// </summary>
        public override object RawDefaultValue
        {
            get { return base.RawDefaultValue; }
            // A boxed ulong can only be unboxed as ulong, so it is unboxed first and then cast to
            // long; 1000UL is stored as 1000L. Any other value, such as a long or null, passes
            // through unchanged.
            set { base.RawDefaultValue = value is ulong ? (long?)(long)(ulong)value : value; }
        }

        public int SequenceInitialValue { get; set; } = 1;

        public int SequenceInterval { get; set; } = 1;

        public override Type KeyType
        {
            get { return typeof(long); }
        }

        public override int MaxChars
        {
            // A MaxChars of 0 or below counts as unset and reads as 19; a positive value such as
            // 10 is returned as it is.
            get { return base.MaxChars > 0 ? base.MaxChars : DEFAULT_MAX_CHARS; }
            set { base.MaxChars = value; }
        }

        #endregion
        #region Implementation of abstract methods

        public override object GetUndefinedDisplayValue()
        {
            return DEFAULT_VALUE;
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            // The column is named by DBName, or by Name when DBName is empty: a field named
            // BadgeNo with no DBName makes a column named BadgeNo.
            Int64Field dataFieldDefinition = new Int64Field(DBName.Equals(string.Empty) ? Name : DBName, ID);
            // With IsSequence set, a seed of 100 and an interval of 5 give the column
            // AutoIncrementSeed 100 and AutoIncrementStep 5; the seed and step are copied even
            // when IsSequence is false.
            dataFieldDefinition.AutoIncrement = IsSequence;
            dataFieldDefinition.AutoIncrementSeed = SequenceInitialValue;
            dataFieldDefinition.AutoIncrementStep = SequenceInterval;
            dataFieldDefinition.AllowDuplicates = !IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;
        }

        public override object CreateCloneReference(uint uniqueID)
        {
            FieldNum64 newRef = (FieldNum64)base.CreateCloneReference(uniqueID);
            // The clone is never a sequence, so a column definition built from it has
            // AutoIncrement off; the seed and interval are still copied.
            newRef.IsSequence = false;
            newRef.SequenceInitialValue = this.SequenceInitialValue;
            newRef.SequenceInterval = this.SequenceInterval;
            return newRef;
        }

        #endregion
        #region Static Properties

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Builds a new list on each call, so a caller may change it. The fractional
                // Decimal and Double types are accepted as well as the whole-number types.
                return new List<DbType>(new DbType[] { DbType.Int64, DbType.Int32, DbType.Int16, DbType.Decimal, DbType.Double });
            }
        }

        public static DbType PreferredDBType
        {
            get
            {
                return DbType.Int64;
            }
        }

        #endregion
    }
}
