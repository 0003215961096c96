/*
 * Base class for typed template fields, each holding its identity, data binding (data source,
 * table name, DB column name), validation flags and display formatting options. When the card
 * record manager has no current record, the value of type T lives in a private field. Once a
 * record exists, reads and writes go to the record's Fields, keyed by GetFieldName passed through
 * Global.CreateValidDBName, so fields that resolve to the same name share one stored value.
 * Display text goes through FormatToSpecification, which adds prefix, suffix, padding and forced
 * case. CreateCloneReference creates a new object of the same concrete type by reflection and
 * copies settings onto it, and SerializableField lists the concrete field types for XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using System.Security.Cryptography;
using static ELBETO.AsureID.AppData.DA;
using System.Linq;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// T is the stored value type. KeyType reports it, and CheckDataBindings compares it with the
    /// column type in the record definition.
    /// </summary>
    public abstract class TemplateField<T> : SerializableField, ITemplateField, ITypedTemplateField<T>
    {
        #region Properties

        private string m_format;
        /// <summary>
        /// Holds the value only while CardRecordManager.CardRecord is null. Once a record exists,
        /// values go to the record, and this field keeps whatever it last held.
        /// </summary>
        private T m_value;
        /// <summary>
        /// The raw default. TypedDefaultValue may report null instead of this value for empty
        /// strings on Oracle sources.
        /// </summary>
        private T m_defaultValue;
        private string m_name;
        private uint m_id;
        private ICardRecordManager m_cardRecordManager;
        private string m_dbName = string.Empty;
        /// <summary>
        /// Starts as a new DataSource, so the DataSource property is not null unless someone
        /// assigns null.
        /// </summary>
        private ELBETO.AsureID.CardData.DataSource m_dataSource = new ELBETO.AsureID.CardData.DataSource();
        private string m_tableName = string.Empty;
        /// <summary>
        /// A value of 0 turns off padding, because FormatToSpecification pads only when MaxChars is
        /// greater than 0.
        /// </summary>
        private int m_maxChars = 0;
        private int m_minChars = 0;
        private ForcedCharacterCase m_forcedCase = ForcedCharacterCase.None;
        private string m_prefix = string.Empty;
        private string m_suffix = string.Empty;
        /// <summary>
        /// Padding characters default to a space; UseUnusedSpaceChar and UseUnusedTrailingChar
        /// decide whether they are used.
        /// </summary>
        private char m_unusedSpaceChar = ' ';
        private bool m_usePrefix = false;
        private bool m_useSuffix = false;
        private bool m_bUseUnusedSpaceChar = false;
        private DataFieldType m_fieldType = DataFieldType.Text;
        private bool m_isInternal = false;
        private bool m_isKeyField = false;
        private bool m_isUnique = false;
        private bool m_isReadOnlyField = false;
        private bool m_isMandatory = false;
        private bool m_childBind = false;
        private bool m_masterBind = false;
        private bool m_bUseUnusedTrailingSpaceChar = false;
        private char m_unUsedTrailingSpaceChar = ' ';
        private bool m_updateEngravingLiveLinkDateFieldAfterSuccess = false;

        /// <summary>
        /// Leaves the ID at 0 and CardRecordManager null. CardRecordManager must be set before any
        /// value is read or written, because GetTypedValue and SetTypedValue dereference it.
        /// </summary>
        internal TemplateField()
        {
        }

        internal TemplateField(uint id, ICardRecordManager cardRecordManager)
        {
            m_id = id;
            m_cardRecordManager = cardRecordManager;
        }

        /// <summary>
        /// Each overload calls the previous one and then sets one more field, so the ID and manager
        /// are always assigned first.
        /// </summary>
        internal TemplateField(uint id, ICardRecordManager cardRecordManager, DataFieldType fieldType)
            : this(id, cardRecordManager)
        {
            m_fieldType = fieldType;
        }

        internal TemplateField(uint id, ICardRecordManager cardRecordManager, DataFieldType fieldType, string name)
            : this(id, cardRecordManager, fieldType)
        {
            m_name = name;
        }

        public ELBETO.AsureID.CardData.DataSource DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; }
        }

        /// <summary>
        /// Returns a new empty array on each call; subclasses override it to offer more sources.
        /// XmlIgnore keeps it out of serialized templates.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual DataSource[] AlternateDataSources
        {
            get { return new DataSource[] { }; }
        }

        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        public string DBName
        {
            get { return m_dbName; }
            set { m_dbName = value; }
        }

        public uint ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // Uses string inequality, so assigning the current name again does not raise
                // OnNameChanged.
                if (m_name != value)
                {
                    m_name = value;
                    NameChanged();
                }
            }
        }

        public DataFieldType FieldType
        {
            get { return m_fieldType; }
            set { m_fieldType = value; }
        }

        public virtual Type KeyType
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// Defaults to the stored type. Subclasses can override it together with
        /// GetKeyValueFromDisplayedValue when the value shown differs from the value stored.
        /// </summary>
        public virtual Type DisplayType
        {
            get { return KeyType; }
        }

        /// <summary>
        /// Any exception from GetTypedValue, such as a missing record field or a failed cast, is
        /// turned into DBNull.Value instead of reaching the caller.
        /// </summary>
        public virtual object GetRawValue(DataFieldManager dataFieldManager)
        {
            try
            {
                return GetTypedValue(dataFieldManager);
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// A direct cast with nothing caught: a value of another type throws InvalidCastException,
        /// and null throws NullReferenceException when T is a value type.
        /// </summary>
        public virtual void SetRawValue(DataFieldManager dataFieldManager, object objVal)
        {
            SetTypedValue(dataFieldManager, (T)objVal);
        }

        /// <summary>
        /// An untyped view of TypedDefaultValue. XmlIgnore here means only the typed property is
        /// serialized. Reads go through the Oracle empty-string rule, and writes cast as in
        /// SetRawValue.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public virtual object RawDefaultValue
        {
            get
            {
                return TypedDefaultValue;
            }
            set
            {
                TypedDefaultValue = (T)value;
            }
        }

        public string Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        public virtual FormatType FormatType
        {
            get; set;
        }

        public bool IsInternal
        {
            get { return m_isInternal; }
            set { m_isInternal = value; }
        }

        public bool IsKeyField
        {
            get { return m_isKeyField; }
            set { m_isKeyField = value; }
        }

        public bool IsUnique
        {
            get { return m_isUnique; }
            set { m_isUnique = value; }
        }

        public bool IsReadOnlyField
        {
            get { return m_isReadOnlyField; }
            set { m_isReadOnlyField = value; }
        }

        public bool IsMandatory
        {
            get { return m_isMandatory; }
            set { m_isMandatory = value; }
        }

        /// <summary>
        /// The base class reports no picklist support: setters discard their value and getters
        /// return false or a new empty list. A subclass supporting picklists must override both
        /// getters and setters.
        /// </summary>
        public virtual bool SupportsPicklist
        {
            get { return false; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual bool UsePicklist
        {
            get { return false; }
            set { ; }
        }

        public virtual List<string> Picklist
        {
            get { return new List<string>(0); }
            set { ; }
        }

        public virtual bool PicklistAllowNullValue
        {
            get { return false; }
            set { ; }
        }

        public virtual bool PicklistAllowTyping
        {
            get { return false; }
            set { ; }
        }

        /// <summary>
        /// When true, GetFieldName looks up the record key through GetBoundFieldName instead of
        /// using the data-source rules.
        /// </summary>
        public virtual bool ChildBind
        {
            get { return m_childBind; }
            set { m_childBind = value; }
        }

        public virtual bool MasterBind
        {
            get { return m_masterBind; }
            set { m_masterBind = value; }
        }

        public bool UseUnusedSpaceChar
        {
            get { return m_bUseUnusedSpaceChar; }
            set { m_bUseUnusedSpaceChar = value; }
        }

        public string Prefix
        {
            get { return m_prefix; }
            set { m_prefix = value; }
        }

        public bool UseSuffix
        {
            get { return m_useSuffix; }
            set { m_useSuffix = value; }
        }

        public string Suffix
        {
            get { return m_suffix; }
            set { m_suffix = value; }
        }

        public char UnusedSpaceChar
        {
            get { return m_unusedSpaceChar; }
            set { m_unusedSpaceChar = value; }
        }

        public bool UseUnusedTrailingChar
        {
            get { return m_bUseUnusedTrailingSpaceChar; }
            set { m_bUseUnusedTrailingSpaceChar = value; }
        }

        public char UnusedTrailingChar
        {
            get { return m_unUsedTrailingSpaceChar; }
            set { m_unUsedTrailingSpaceChar = value; }
        }

        public bool UsePrefix
        {
            get { return m_usePrefix; }
            set { m_usePrefix = value; }
        }

        /// <summary>
        /// FormatToSpecification pads values up to this length; longer values are left unchanged,
        /// not cut.
        /// </summary>
        public virtual int MaxChars
        {
            get { return m_maxChars; }
            set { m_maxChars = value; }
        }

        public virtual int MinChars
        {
            get { return m_minChars; }
            set { m_minChars = value; }
        }

        public ForcedCharacterCase ForcedCase
        {
            get { return m_forcedCase; }
            set { m_forcedCase = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public ICardRecordManager CardRecordManager
        {
            get { return m_cardRecordManager; }
            set { m_cardRecordManager = value; }
        }

        /// <summary>
        /// A null display value becomes an empty string before formatting, so padding still
        /// applies. For example, MaxChars 5 with leading pad '*' gives "*****".
        /// </summary>
        public virtual string GetFormattedDisplayValue(DataFieldManager dataFieldManager)
        {
            object rawVal = GetDisplayValue(dataFieldManager);
            return FormatToSpecification(rawVal != null ? rawVal.ToString() : "");
        }

        /// <summary>
        /// Returns the raw value by default. A failed read shows as DBNull, whose ToString is an
        /// empty string.
        /// </summary>
        public virtual object GetDisplayValue(DataFieldManager dataFieldManager)
        {
            return GetRawValue(dataFieldManager);
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual string DefaultDisplayValue
        {
            get
            {
                // Turns a null default into an empty string, so DefaultFormattedValue always
                // formats a non-null string.
                return RawDefaultValue != null ? RawDefaultValue.ToString() : string.Empty;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public virtual string DefaultFormattedValue
        {
            get
            {
                return FormatToSpecification(DefaultDisplayValue);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised by NameChanged when the Name setter receives a different value.
        /// </summary>
        public event EventHandler OnNameChanged;
        #endregion

        #region Methods

        public abstract IDataFieldDefinition CreateDataFieldDefinition();

        /// <summary>
        /// Writes the default through SetTypedValue, so it goes into the current record if there is
        /// one. For a string field on an Oracle source, an empty default is written as null.
        /// </summary>
        public void Clear(DataFieldManager dataFieldManager)
        {
            SetTypedValue(dataFieldManager, TypedDefaultValue);
        }

        /// <summary>
        /// Returns true only when a record definition exists, has an entry at this ID, and that
        /// entry's DataType and KeyType are assignable in both directions. For example, a column
        /// typed object against T=string returns false, because object is not assignable to string.
        /// </summary>
        public bool CheckDataBindings()
        {
            uint id = ID;
            return CardRecordManager.CardRecordDefinition != null
                && CardRecordManager.CardRecordDefinition.FieldDefinitions[id] != null
                && CardRecordManager.CardRecordDefinition.FieldDefinitions[id].DataType.IsAssignableFrom(KeyType)
                && KeyType.IsAssignableFrom(CardRecordManager.CardRecordDefinition.FieldDefinitions[id].DataType);
        }

        /// <summary>
        /// The data source must have TemplateBind set. The table name must be either the cloned
        /// marker or the DB-safe form of the template table name, produced by the same
        /// CreateValidDBName used for record keys.
        /// </summary>
        public bool IsClonedField(string templateTableName)
        {
            return DataSource != null && DataSource.TemplateBind
                && (TableName.Equals(Global.CLONED_TABLE_MARKER) || TableName.Equals(Global.CreateValidDBName(templateTableName)));
        }

        public virtual object GetKeyValueFromDisplayedValue(object displayedValue)
        {
            // Identity by default; subclasses whose display values differ from their stored keys
            // override this.
            return displayedValue;
        }

        public virtual List<string> GetPicklist(bool getNull)
        {
            return new List<string>(0);
        }

        /// <summary>
        /// With no current record, returns the value held in the field. Otherwise it reads the
        /// record field keyed by the resolved name. DBNull becomes default(T): null for reference
        /// types, 0 or false for value types.
        /// </summary>
        public virtual T GetTypedValue(DataFieldManager dataFieldManager)
        {
            if (CardRecordManager.CardRecord == null)
                return m_value;

            string fieldName = Global.CreateValidDBName(GetFieldName(dataFieldManager));

            object val = CardRecordManager.CardRecord.Fields[fieldName].Value;

            // Debug.WriteLine only runs when DEBUG is defined, so the next line traces only in
            // debug builds. The database name here is used only by that trace.
            var dbname = (CardRecordManager as DataFieldManager).CardDatabase == null ? "No Name" : (CardRecordManager as DataFieldManager).CardDatabase.Name;
            Debug.WriteLine("{2}   Field: {0}   Value: {1}", fieldName, CardRecordManager.CardRecord.Fields[fieldName].Value, dbname);

            if (val is System.DBNull)
            {
                return default(T);
            }
            // Throws if the stored object is not a T; GetRawValue turns that into DBNull.
            return (T)val;

        }


        /// <summary>
        /// Mirrors GetTypedValue: the same key resolution decides which record field receives the
        /// value. The Assert only fires in debug builds.
        /// </summary>
        public virtual void SetTypedValue(DataFieldManager dataFieldManager, T typedVal)
        {
            if (CardRecordManager.CardRecord == null)
                m_value = typedVal;
            else
            {
                string fieldName = Global.CreateValidDBName(GetFieldName(dataFieldManager));
                Debug.Assert(CardRecordManager.CardRecord.Fields[fieldName] != null);
                CardRecordManager.CardRecord.Fields[fieldName].Value = typedVal;
            }
        }

        /// <summary>
        /// GetFieldName returns the proper name to act as a key to access the value of a field
        /// from a CardRecord's Fields.
        /// </summary>
        /// <param name="dataFieldManager"></param>
        /// <returns></returns>
        private string GetFieldName(DataFieldManager dataFieldManager)
        {
            // This branch only applies to fields that *are* being nested bound to another field
            if (ChildBind)
            {
                // ChildBind is checked before the data-source test, so a nested-bound field takes
                // its partner's name even when its source is a live link.
                return GetBoundFieldName(dataFieldManager);
            }
            // This branch only applies to live link fields; entry fields and folder fields use their own name
            else if (!DataSource.IsDataEntryDataSource && DataSource.ProviderType != DataSource.ProviderTypeEnum.Folder)
            {
                // A live-link field is one whose source is neither data entry nor folder; it may
                // share a record key with an earlier field.
                return GetLiveLinkFieldName(dataFieldManager);
            }
            else
            {
                // Entry and folder fields use their own Name as the key, so renaming one changes
                // which record field it reads and writes.
                return Name;
            }
        }

        /// <summary>
        /// Returns the Name of the first field, in enumeration order, whose DBName matches this
        /// one's, and falls back to its own Name when none matches. If this field is enumerated
        /// before any other match, its own name is returned.
        /// </summary>
        private string GetBoundFieldName(DataFieldManager dataFieldManager)
        {
            foreach (ITemplateField templateField in dataFieldManager)
            {
                if (templateField.DBName == DBName)
                {
                    return templateField.Name;
                }
            }
            return Name;
        }

        // Returns the name of the first field before this one with the same data source, DB name and table name.
        private string GetLiveLinkFieldName(DataFieldManager dataFieldManager)
        {
            ITemplateField templateField;
            // Only fields placed before this one are checked. The earliest field in a group of
            // matching live-link fields therefore owns the record key, and the later ones read and
            // write through it.
            int ourIndex = dataFieldManager.IndexOf(this);
            for (int i = 0; i < ourIndex; i++)
            {
                templateField = dataFieldManager[i];
                if (templateField.DataSource==DataSource 
                    && templateField.DBName == DBName
                    && templateField.TableName == TableName )
                {
                    return dataFieldManager[i].Name;
                }
            }
            return Name;
        }

        /// <summary>
        /// With IsNullable set, XmlSerializer writes a null default as an element marked nil
        /// instead of leaving the element out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public virtual T TypedDefaultValue
        {
            get
            {
                // For string fields on an Oracle provider, an empty-string default reads as null.
                // The same empty default on any other provider reads as an empty string.
                if (typeof(T) == typeof(string) && m_defaultValue != null && m_defaultValue.Equals(string.Empty) &&
                     m_dataSource.ProviderType == DataSource.ProviderTypeEnum.Oracle) return default(T);
                else return m_defaultValue;
            }
            set
            {
                m_defaultValue = value;
            }
        }

        public override string ToString()
        {
            // Returns the field name, which is null for a field built with the parameterless
            // constructor and never named.
            return m_name;
        }

        public abstract object GetUndefinedDisplayValue();

        /// <summary>
        /// Takes a string value and formats it to specs based on prefix, suffix, case and unused space 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string FormatToSpecification(string value)
        {
            // With prefix "ID-", value "42", MaxChars 5 and leading pad '0', the result is
            // "ID-00042". The padding counts only the value's length, never the prefix or suffix.
            string prefix = UsePrefix ? Prefix : "";
            string unusedPrefixSpaces = "";
            string suffix = UseSuffix ? Suffix : "";
            string unusedSuffixSpaces = "";
            string formattedValue = string.Format("{0}{1}{2}{3}", prefix, "", value, suffix);

            // Calculate the number of unused spaces based on the difference between the Max Length and
            // the current value.  For instance, if we have a Max Length of 25, and the current value is
            // "Hello", we want to add 20 spaces, so that the final string is a total of 25 chars [" "x20 + "Hello"]
            if (UseUnusedSpaceChar && MaxChars > 0 && value.Length < MaxChars)
            {
                int unusedSpaces = MaxChars - value.Length;
                StringBuilder sb = new StringBuilder(unusedSpaces);
                sb.Append(UnusedSpaceChar, unusedSpaces);
                unusedPrefixSpaces = sb.ToString();
                formattedValue = string.Format("{0}{1}{2}{3}", prefix, unusedPrefixSpaces, value, suffix);
            }
            // Calculate the number of unused spaces based on the difference between the Max Length and
            // the current value.  For instance, if we have a Max Length of 25, and the current value is
            // "Hello", we want to add 20 spaces, so that the final string is a total of 25 chars [ "Hello" + " "x20 ]
            if (UseUnusedTrailingChar && MaxChars > 0 && value.Length < MaxChars)
            {
                int unusedTrailingSpaces = MaxChars - value.Length;
                StringBuilder sb = new StringBuilder(unusedTrailingSpaces);
                sb.Append(UnusedTrailingChar, unusedTrailingSpaces);
                unusedSuffixSpaces = sb.ToString();
                formattedValue = string.Format("{0}{1}{2}{3}", prefix, value, unusedSuffixSpaces, suffix);
            }

            // Case is forced on the whole result, so the prefix, suffix and padding characters are
            // converted too.
            switch (ForcedCase)
            {
                case ForcedCharacterCase.Upper: return formattedValue.ToUpper();
                case ForcedCharacterCase.Lower: return formattedValue.ToLower();
                default: return formattedValue;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can add work when the name changes; it raises OnNameChanged with
        /// EventArgs.Empty.
        /// </summary>
        protected virtual void NameChanged()
        {
            if (OnNameChanged != null)
                OnNameChanged(this, EventArgs.Empty);
        }

        public virtual object CreateCloneReference(uint uniqueID)
        {
            // GetConstructor with a type array finds only public constructors, so each concrete
            // field type needs a public (uint, ICardRecordManager) constructor for cloning to
            // work. The clone gets the new ID but shares this field's CardRecordManager.
            ITemplateField clone = (ITemplateField)GetType()
                .GetConstructor(new Type[] { typeof(uint), typeof(ICardRecordManager) })
                .Invoke(new object[] { uniqueID, CardRecordManager });
            clone.DataSource = DataSource;
            clone.Name = Name;
            clone.TableName = TableName;
            clone.DBName = DBName;
            clone.MinChars = MinChars;
            clone.MaxChars = MaxChars;
            clone.IsUnique = IsUnique;
            clone.IsKeyField = IsKeyField;
            clone.IsMandatory = IsMandatory;
            clone.IsReadOnlyField = IsReadOnlyField;
            clone.Format = Format;
            clone.FormatType = this.FormatType;
            clone.RawDefaultValue = RawDefaultValue;
            clone.UsePrefix = UsePrefix;
            clone.UseSuffix = UseSuffix;
            clone.UseUnusedSpaceChar = UseUnusedSpaceChar;
            clone.UnusedSpaceChar = UnusedSpaceChar;
            clone.Prefix = Prefix;
            clone.Suffix = Suffix;
            // UseUnusedTrailingChar and UnusedTrailingChar are copied, but IsInternal
            // and FieldType are not; the clone keeps the constructor defaults for those.
            clone.UseUnusedTrailingChar = UseUnusedTrailingChar;
            clone.UnusedTrailingChar = UnusedTrailingChar;
            clone.ForcedCase = ForcedCase;
            clone.PicklistAllowNullValue = PicklistAllowNullValue;
            clone.PicklistAllowTyping = PicklistAllowTyping;
            clone.UsePicklist = UsePicklist;
            if (Picklist != null)
            {
                // Copied into a new list, so editing the clone's picklist leaves the original
                // unchanged.
                clone.Picklist = new List<string>(Picklist);
            }
            clone.ChildBind = ChildBind;
            clone.MasterBind = MasterBind;
            return clone;
        }

        #endregion
    }

    /// <summary>
    /// XmlInclude lists the concrete field types that XmlSerializer can write and read where
    /// SerializableField is the declared type. A new field type that is not added here fails to
    /// serialize through such members.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(FieldBool))]
    [XmlInclude(typeof(FieldDate))]
    [XmlInclude(typeof(FieldNum64))]
    [XmlInclude(typeof(FieldList))]
    [XmlInclude(typeof(FieldText))]
    [XmlInclude(typeof(FieldImage))]
    public class SerializableField
    {
    }

}
