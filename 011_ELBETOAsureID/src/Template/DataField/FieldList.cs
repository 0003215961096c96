/*
 * Holds a template field whose stored value is a string key chosen from a table of key-to-display
 * pairs kept in DynamicFieldListInfo. Display text is found by looking the key up, and
 * GetKeyValueFromDisplayedValue reverses this by the display text's position in the table. When
 * PicklistAllowNullValue is set, null is a legal key; it shows as null, or as a resource marker in
 * the picklist. Otherwise, missing or unknown keys fall back to empty text or to the first entry.
 * The data layer sees a text column sized from the longest display entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Core.Properties;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.DataField
{
    public class FieldList : TemplateField<object>
    {
        #region Constants & Statics

        public const int DEFAULT_MAX_CHARS = 0;

        public const string DEFAULT_VALUE = "";

        /// <summary>
        /// The lower bound on the text column size, so a short or empty list still gets 50
        /// characters.
        /// </summary>
        const int MIN_LIST_CHARS = 50;

        #endregion
        #region Private Members

        /// <summary>
        /// Holds the list table and its data source. It can be replaced through the setter, and
        /// several getters below check it for null and fall back.
        /// </summary>
        private DynamicFieldListInfo m_dynamicFieldListInfo = new DynamicFieldListInfo();
        private bool m_picklistAllowNulls = false;
        #endregion

        #region Constructors
        
        public FieldList()
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldList(uint id, ICardRecordManager cardRecordManager) :
            base(id, cardRecordManager, DataFieldType.List)
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        public FieldList(uint id, ICardRecordManager cardRecordManager, string name) :
            base(id, cardRecordManager, DataFieldType.List, name)
        {
            RawDefaultValue = DEFAULT_VALUE;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public SortedList<string, string> ListTable
        {
            // A SortedList keeps entries ordered by key, so Values and Keys line up by index and
            // the picklist order follows the keys, not the display text. Null list info yields an
            // empty table.
            get { return (DynamicFieldListInfo != null) ? DynamicFieldListInfo.DynamicList : new SortedList<string, string>(0); }
        }

        public DynamicFieldListInfo DynamicFieldListInfo
        {
            get { return m_dynamicFieldListInfo; }
            set { m_dynamicFieldListInfo = value; }
        }

        [XmlIgnore]
        public override DataSource[] AlternateDataSources
        {
            get
            {
                // When list info is present, the single alternate source is the list's own
                // DataSource; otherwise the base class's sources apply.
                return (DynamicFieldListInfo != null) ? new DataSource[] { DynamicFieldListInfo.DataSource } : base.AlternateDataSources;
            }
        }

        #endregion

        #region Implementation of abstract members

        public override int MaxChars
        {
            get
            {
                // Finds the longest display entry: "Red" and "Orange" give 6, and an empty table
                // gives 0.
                int maxChars = 0;
                foreach (string displayEntry in ListTable.Values)
                {
                    if (displayEntry.Length > maxChars)
                    {
                        maxChars = displayEntry.Length;
                    }
                }
                return maxChars;
            }
            set {/* Max size determined dynamically, cannot actually set it*/ }
        }

        public override int MinChars
        {
            get
            {
                return 0;
            }
            set {/* Max size determined dynamically, cannot actually set it*/ }
        }

        public override string DefaultDisplayValue
        {
            get
            {
                // Resolves the default key through the table, so default "2" with
                // {"1":"Red","2":"Blue"} shows "Blue". A default missing from the table shows null
                // when nulls are allowed, or the undefined display value otherwise.
                if (TypedDefaultValue != null && ListTable.ContainsKey(TypedDefaultValue.ToString()))
                {
                    return ListTable[TypedDefaultValue.ToString()];
                }
                else if (PicklistAllowNullValue)
                {
                    return null;
                }
                else
                {
                    object value = GetUndefinedDisplayValue();
                    return (value != null) ? value.ToString() : String.Empty;
                }
            }
        }

        public override object GetDisplayValue(DataFieldManager dataFieldManager)
        {
            // NOTE: Although performing TryGetValue in the Dictionary may be faster than doing both an
            // containsKey lookup and an indexer lookup, we wouldn't be able to distinguish between the case of
            // receiving a null value for the passed-in ID, or the matching ID being null. I.e., myDictionary[nullID]
            // would return null whether or not nulls have been enabled. It would also be more complicated to implement
            // string representations of null references, e.g. "(null)" and "(no selection)".
            object value = GetTypedValue(dataFieldManager);

            if (value == null)
            {
                return (PicklistAllowNullValue) ? null : String.Empty;
            }

            // A key missing from the table displays as empty text, even when nulls are allowed.
            return (ListTable.ContainsKey(value.ToString())) ? ListTable[value.ToString()] : String.Empty;
        }

        [XmlIgnore]
        public override object RawDefaultValue
        {
            get
            {
                // Keeps only a stored value whose runtime type is exactly string; anything else,
                // such as a boxed int 5, reads as the empty string. A stored null reads as null
                // only when nulls are allowed.
                if (base.RawDefaultValue == null && PicklistAllowNullValue) return null;
                else
                {
                    return (base.RawDefaultValue != null && base.RawDefaultValue.GetType() == this.KeyType) ? base.RawDefaultValue : DEFAULT_VALUE;
                }
            }
            set
            {
                base.RawDefaultValue = value;
            }
        }

        public override Type KeyType
        {
            get
            {
                return typeof(string);
            }
        }

        public override Type DisplayType
        {
            get
            {
                // The display type follows the list info's DisplayFieldType and falls back to
                // string when there is no info.
                return (DynamicFieldListInfo == null) ? typeof(string) : DynamicFieldListInfo.DisplayFieldType;
            }
        }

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
            // Assignments are discarded. UsePicklist is always true and PicklistAllowTyping is
            // always false, so values come only from the table.
            set
            {
            }
        }

        public override bool PicklistAllowNullValue
        {
            get
            {
                return m_picklistAllowNulls;
            }
            set
            {
                m_picklistAllowNulls = value;
            }
        }

        public override bool PicklistAllowTyping
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        [XmlIgnore]
        public override List<string> Picklist
        {
            get
            {
                // A copy of the display values, in key order.
                return new List<string>(ListTable.Values);
            }
            set
            {
                // This is no-op. The FieldList picklist is readonly and dynamically generated, and cannot be set by the user.
            }
        }

        public override IDataFieldDefinition CreateDataFieldDefinition()
        {
            TextField dataFieldDefinition = new TextField(DBName.Equals(string.Empty) ? Name : DBName, ID);
            // The column is sized to the longest display entry but never below MIN_LIST_CHARS, so
            // entries of 6 characters give 50 and entries of 80 give 80.
            dataFieldDefinition.Size = System.Math.Max(MaxChars, MIN_LIST_CHARS);
            dataFieldDefinition.AllowDuplicates = !IsUnique;
            dataFieldDefinition.IsReadOnly = this.IsReadOnlyField;
            return dataFieldDefinition;
        }

        public override object GetUndefinedDisplayValue()
        {
            if (PicklistAllowNullValue)
            {
                return null;
            }
            // Without nulls, the undefined value is the first display entry in key order, or empty
            // text for an empty table.
            return (ListTable.Count > 0) ? ListTable.Values[0] : String.Empty;
        }

        public override Object GetKeyValueFromDisplayedValue(object displayedValue)
        {
            // The resource null marker maps back to a null key only when nulls are allowed.
            // displayedValue must be non-null because it is dereferenced.
            if (PicklistAllowNullValue && displayedValue.Equals(Resources.PicklistNullValue))
            {
                return null;
            }
            // IndexOf finds the first matching display text, so when two keys share a display
            // text, the key that comes first in key order is returned.
            int index = ListTable.Values.IndexOf(displayedValue.ToString());

            if (index >= 0)
            {
                return ListTable.Keys[index];
            }
            // Unknown text maps to null or to the empty string, the same way GetDisplayValue shows
            // a missing value.
            return (PicklistAllowNullValue) ? null : String.Empty;
        }

        public override List<string> GetPicklist(bool getNull)
        {
            // Copies Picklist so that adding the null marker never changes the table. The marker
            // goes last, and only when nulls are allowed and getNull is set.
            List<string> picklist = new List<string>(Picklist);
            if (PicklistAllowNullValue & getNull)
            {
                picklist.Add(Resources.PicklistNullValue);
            }
            return picklist;
        }

        public override object CreateCloneReference(uint uniqueID)
        {
            FieldList field = (FieldList)base.CreateCloneReference(uniqueID);
            // The list info is cloned rather than shared, so editing a copy's list leaves the
            // original intact; DynamicFieldListInfo must be non-null here.
            field.DynamicFieldListInfo = (DynamicFieldListInfo)DynamicFieldListInfo.Clone();
            return field;
        }
        #endregion

        #region Static Properties

        public static List<DbType> SupportedDBTypes
        {
            get
            {
                // Uses the same column types as text fields, because keys are stored as strings.
                return FieldText.SupportedDBTypes;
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
