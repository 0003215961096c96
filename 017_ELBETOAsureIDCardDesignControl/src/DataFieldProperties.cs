/*
 * Holds the editable settings of one template data field: its data source, prefix and suffix,
 * validation flags, format, default value, picklist, number sequence, date offset and font. The
 * `DataFieldPropertiesFromDataField`, `FromTemplateObjectText` and `FromTemplateDataContainer`
 * factories read these settings out of an existing `ITemplateField` or text object.
 * `PopulateDataField`, `ToTemplateObjectText` and `RestoreDataField` write them back into the
 * `DataFieldManager`, creating the field first when it is missing. The static undo helpers
 * snapshot a design object's fields into `UndoDataFieldInfo` and later recreate them from that
 * snapshot. `RestoreDataField` can also set the shared static flag
 * `Global.systemFieldsTemplateSpecialCase`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using CardDatabase = ELBETO.AsureID.CardData.CardDatabase;
using System.Xml.Serialization;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class DataFieldProperties
    {
        #region <private members>

        /// <summary>
        /// Bundles the format, default value and character limit that `ResetDefaults` applies for
        /// one `DataFieldType`.
        /// </summary>
        private class DataFieldDefaults
        {
            internal object DefaultValue;
            internal string DefaultFormat;
            internal int    MaxChars;

            internal DataFieldDefaults(string format, object value, int maxChars)
            {
                DefaultFormat = format;
                DefaultValue  = value;
                MaxChars      = maxChars;
            }
        }

        /// <summary>
        /// Built lazily by `DefaultDataDictionary` on first use, then reused for the life of this
        /// instance.
        /// </summary>
        private Dictionary<DataFieldType, DataFieldDefaults> m_defaultDataDictionary;

        /// <summary>
        /// Only the three-argument constructor sets this, so it records the name the field had when
        /// it was loaded. `ToTemplateObjectText` uses it instead of the current name for fields
        /// that are neither child-bound nor new.
        /// </summary>
        private string m_originalTemplateObjectFieldName = "";

        #endregion

        public bool FieldExistsInCardDatabase;

        public bool PropertiesModified;

        public string TemplateObjectFieldName = "";
        public DataFieldType FieldType = DataFieldType.Text;

        private bool m_isKeyField;
        public bool IsKeyField
        {
            get
            {
                return m_isKeyField;
            }
            set
            {
                m_isKeyField = value;
            }
        }

        public bool IsUnique;
        public bool IsReadOnlyField;
        public bool IsMandatory;
        public bool IsNewField;

        public bool ChildBind;
        public bool MasterBind;

        public DataSourceProperties DataSourceProps = new DataSourceProperties();
        public DataPrefixSuffixProperties DataPrefixSuffixProps = new DataPrefixSuffixProperties();

        /// <summary>
        /// These starting values match the Text entry of `DefaultDataDictionary`, so a new instance
        /// already looks like a reset Text field.
        /// </summary>
        public object DefaultValue        = FieldText.DEFAULT_VALUE;
        public string Format              = "";
        public int    MaxChars            = 255;
        public int    MinChars            = 0;

        public Boolean UsePicklist        = false;
        public Boolean PicklistAllowNulls = false;
        public Boolean PicklistAllowTyping = false;

        public Boolean MaskPasswordChars  = false;
        public List<string> Picklist      = new List<string>(0);

        public Boolean AddOffSetValueToRecord = false;

        public FormatType FormatType = FormatType.CHARS;

        /// <summary>
        /// Separate from `DataSourceProps`; it describes where a List field loads its dynamic
        /// items, limited to the DB types `FieldList` supports.
        /// </summary>
        public DataSourceProperties ListDynamicDataSource = new DataSourceProperties
                                                                (FieldList.SupportedDBTypes, true);

        public bool   NumberIsSequence = false;
        public int    NumberSequenceInitialValue = 1;
        public int    NumberSequenceInterval = 1;

        public DefaultDateFieldSource DefaultDateType = DefaultDateFieldSource.None;
        public DateOffsetType DateOffset = DateOffsetType.DaysAndTime;
        /// <summary>
        /// Excluded from XML serialization; `TimeSpanString` carries this value in string form
        /// instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan       DateTimeOffset = TimeSpan.Zero;
        public int    DateMonthOffset = 0;
        public int    DateYearOffset = 0;
      
        public bool   UseIndividualFontSettings = false;
        public string FontName = TemplateObjectText.DEFAULT_FONT_NAME;
        public float  FontHeight = 12;
        public Color  FontColor = Color.Black;
        public FontStyle FontStyle;

        #region Constructors

        /// <summary>
        /// Leaves the original field name empty, so `ToTemplateObjectText` uses an empty name
        /// unless `ChildBind` or `IsNewField` is set.
        /// </summary>
        public DataFieldProperties()
        {
        }

        public DataFieldProperties(DataSourceProperties dataSourceProps)
        {
            DataSourceProps = dataSourceProps;
        }

        /// <summary>
        /// Takes the data source and prefix/suffix objects as given, so this instance and the
        /// caller hold the same objects.
        /// </summary>
        public DataFieldProperties(DataSourceProperties dataSourceProps,
                                   DataPrefixSuffixProperties dataPrefixSuffixProps,
                                   bool   fieldExistsInCardDatabase,
                                   bool   childBind)
        {
            DataSourceProps       = dataSourceProps;
            DataPrefixSuffixProps = dataPrefixSuffixProps;

            FieldExistsInCardDatabase = fieldExistsInCardDatabase;
            ChildBind = childBind;
        }

        /// <summary>
        /// Captures the given name both as the current name and as the original name, so a later
        /// rename can still be told apart from the loaded name.
        /// </summary>
        public DataFieldProperties(string        templateObjectFieldName,
                                   DataFieldType fieldType,
                                   bool          isNewField)
        {
            TemplateObjectFieldName = templateObjectFieldName;
            m_originalTemplateObjectFieldName = templateObjectFieldName;
            FieldType = fieldType;
            IsNewField   = isNewField;
        }

        #endregion

        #region Properties & Functions

        /// <summary>
        /// Lazily creates the defaults table holding five entries: Text, Bool, Date, List and
        /// Num64. Image and CompoundField have no entry.
        /// </summary>
        private Dictionary<DataFieldType, DataFieldDefaults> DefaultDataDictionary
        {
            get
            {
                if (m_defaultDataDictionary == null)
                {
                    m_defaultDataDictionary = new Dictionary<DataFieldType, DataFieldDefaults>(5);

                    m_defaultDataDictionary.Add(DataFieldType.Text, 
                        new DataFieldDefaults(string.Empty,
                                              FieldText.DEFAULT_VALUE,
                                              255));

                    m_defaultDataDictionary.Add(DataFieldType.Bool,
                        new DataFieldDefaults(FieldBool.DEFAULT_FORMAT_STRING,
                                              false,
                                              0));

                    m_defaultDataDictionary.Add(DataFieldType.Date,
                        new DataFieldDefaults(string.Empty,
                                              FieldDate.DEFAULT_VALUE,
                                              32));

                    m_defaultDataDictionary.Add(DataFieldType.List,
                        new DataFieldDefaults(string.Empty,
                                              string.Empty,
                                              0));

                    m_defaultDataDictionary.Add(DataFieldType.Num64,
                        new DataFieldDefaults(string.Empty,
                                              0L,
                                              9));
                }

                return m_defaultDataDictionary;
            }
        }

        /// <summary>
        /// Maps a field type to its localized display name. Image joins the photo and signature
        /// names with a slash. Any type without a case, such as CompoundField, yields an empty
        /// string.
        /// </summary>
        public static string GetDataFieldTypeString(DataFieldType fieldType)
        {
            switch (fieldType)
            {
            case DataFieldType.Text:
                return Properties.Resources.DataFieldTypeText;
            case DataFieldType.List:
                return Properties.Resources.DataFieldTypeList;
            case DataFieldType.Date:
                return Properties.Resources.DataFieldTypeDate;
            case DataFieldType.Bool:
                return Properties.Resources.DataFieldTypeBoolean;
            case DataFieldType.Num64:
                return Properties.Resources.DataFieldTypeNumeric;
            case DataFieldType.Image:
                return Properties.Resources.ImageTypePhoto + "/" + Properties.Resources.ImageTypeSignature;
            }

            return string.Empty;
        }

        /// <summary>
        /// Forwards to `DataSourceProps`, so it reads and writes whatever data source object this
        /// instance currently holds.
        /// </summary>
        public string DataSourceName
        {
            get
            {
                return DataSourceProps.DataSourceName;
            }
            set
            {
                DataSourceProps.DataSourceName = value;
            }
        }

        public string TableName
        {
            get
            {
                return DataSourceProps.TableName;
            }
            set
            {
                DataSourceProps.TableName = value;
            }
        }

        /// <summary>
        /// Read-only view of the database field name inside `DataSourceProps`.
        /// `ToTemplateObjectText` and `RestoreDataField` pass it to `CreateDataField`.
        /// </summary>
        public string FieldName
        {
            get
            {
                return DataSourceProps.FieldName;
            }
        }

        /// <summary>
        /// String form of `DateTimeOffset` for XML round trips. `TimeSpan.ToString` writes the
        /// constant format, so 1 day 2 hours becomes "1.02:00:00". `TimeSpan.Parse` reads that
        /// back, and a malformed string throws `FormatException`.
        /// </summary>
        public string TimeSpanString
        {
            get
            {
                return DateTimeOffset.ToString();
            }
            set
            {
                this.DateTimeOffset = TimeSpan.Parse(value);
            }
        }
        /// <summary>
        /// Replaces the default value, format and maximum length with the entry for the current
        /// `FieldType`, and always sets `MinChars` to 0. For example, Date gives an empty format,
        /// `FieldDate.DEFAULT_VALUE` and 32 characters. An Image or CompoundField type has no
        /// entry, so the dictionary indexer throws `KeyNotFoundException`.
        /// </summary>
        public void ResetDefaults()
        {
            DefaultValue = DefaultDataDictionary[FieldType].DefaultValue;
            Format       = DefaultDataDictionary[FieldType].DefaultFormat;
            MaxChars     = DefaultDataDictionary[FieldType].MaxChars;
            MinChars     = 0;
        }

        /// <summary>
        /// Copies every setting except `IsNewField`, `PropertiesModified` and the private original
        /// name, which keep the destination's values. `Picklist` is a `List&lt;string&gt;`, so
        /// afterwards both instances refer to the same list.
        /// </summary>
        public void CopyProperties(ref DataFieldProperties destPropField)
        {
            destPropField.FieldType                 = this.FieldType;
            destPropField.FieldExistsInCardDatabase = this.FieldExistsInCardDatabase;
            destPropField.TemplateObjectFieldName   = this.TemplateObjectFieldName;
            destPropField.DataSourceProps           = this.DataSourceProps;
            destPropField.DataPrefixSuffixProps     = this.DataPrefixSuffixProps;

            destPropField.IsKeyField                = this.IsKeyField;
            destPropField.IsUnique                  = this.IsUnique;
            destPropField.IsReadOnlyField           = this.IsReadOnlyField;
            destPropField.IsMandatory               = this.IsMandatory;
            destPropField.ChildBind                 = this.ChildBind;
            destPropField.MasterBind                = this.MasterBind;

            destPropField.DefaultValue              = this.DefaultValue;
            destPropField.Format                    = this.Format;
            destPropField.FormatType                = this.FormatType;
            destPropField.MaxChars                  = this.MaxChars;
            destPropField.MinChars                  = this.MinChars;
            destPropField.MaskPasswordChars         = this.MaskPasswordChars;
            destPropField.PicklistAllowNulls        = this.PicklistAllowNulls;
            destPropField.PicklistAllowTyping       = this.PicklistAllowTyping;
            destPropField.UsePicklist               = this.UsePicklist;

            destPropField.Picklist                  = this.Picklist;
            destPropField.ListDynamicDataSource     = this.ListDynamicDataSource;

            destPropField.NumberIsSequence          = this.NumberIsSequence;
            destPropField.NumberSequenceInitialValue= this.NumberSequenceInitialValue;
            destPropField.NumberSequenceInterval    = this.NumberSequenceInterval;

            destPropField.DefaultDateType           = this.DefaultDateType;
            destPropField.DateOffset                = this.DateOffset;
            destPropField.DateTimeOffset            = this.DateTimeOffset;
            destPropField.DateMonthOffset           = this.DateMonthOffset;
            destPropField.DateYearOffset            = this.DateYearOffset;

            destPropField.UseIndividualFontSettings = this.UseIndividualFontSettings;
            destPropField.FontStyle                 = this.FontStyle;
            destPropField.FontName                  = this.FontName;
            destPropField.FontHeight                = this.FontHeight;
            destPropField.FontColor                 = this.FontColor;
            destPropField.AddOffSetValueToRecord    = this.AddOffSetValueToRecord;
        }

        /// <summary>
        /// Writes these settings onto an existing data field. The order is: first the database
        /// column size, then data source binding, flags, formatting, prefix/suffix and picklist,
        /// then the type-specific settings, then the default value. Last, the whole field manager
        /// is reordered so cloned fields follow their masters. A null `dataField` does nothing.
        /// </summary>
        public void PopulateDataField(DataSourceManager dataSourceManager,
                                      ITemplateField dataField, bool preserveUniqueProperties)
        {
            // Fetched before the null check, so a null `dataSourceManager` throws even when
            // `dataField` is null.
            DataFieldManager dataFieldManager = dataSourceManager.DataFieldManager;

            if (dataField != null)
            { 
                IDataFieldDefinition fieldDef = null;
                try
                {
                    // Looks up the card record column by the field's ID and sets its size to
                    // `MaxChars`. Any exception from the lookup is caught and discarded, leaving
                    // the size as it was and letting the rest of the copy continue.
                    fieldDef = dataFieldManager.CardRecordDefinition.FieldDefinitions[dataField.ID];
                    if (fieldDef != null)
                    {
                      fieldDef.Size = MaxChars;
                    }
                }
                catch (Exception)
                { 
                }

                DataSourceProps.PopulateDataField(dataSourceManager, dataField);

                dataField.IsUnique             = IsUnique;
                dataField.IsReadOnlyField      = IsReadOnlyField;
                dataField.IsMandatory          = IsMandatory;

                // `ChildBind` is only ever raised here: a field that is already child-bound stays
                // child-bound even when this instance has `ChildBind` false.
                if (!dataField.ChildBind)
                    dataField.ChildBind            = ChildBind;                                   
                dataField.MasterBind           = MasterBind;
                dataField.Format               = Format;
                dataField.FormatType           = FormatType;
                dataField.MaxChars             = MaxChars;
                dataField.MinChars             = MinChars;
                dataField.UsePrefix            = DataPrefixSuffixProps.UsePrefix;
                dataField.UseSuffix            = DataPrefixSuffixProps.UseSuffix;
                dataField.Prefix               = DataPrefixSuffixProps.Prefix;
                dataField.Suffix               = DataPrefixSuffixProps.Suffix;
                dataField.UseUnusedSpaceChar   = DataPrefixSuffixProps.UseLeadingChar;
                dataField.UnusedSpaceChar      = DataPrefixSuffixProps.LeadingChar;
                dataField.ForcedCase           = DataPrefixSuffixProps.ForcedCase;
                dataField.UseUnusedTrailingChar= DataPrefixSuffixProps.UseTrailingChar;
                dataField.UnusedTrailingChar   = DataPrefixSuffixProps.TrailingChar;
                dataField.UsePicklist          = UsePicklist;
                dataField.PicklistAllowNullValue=PicklistAllowNulls;
                dataField.PicklistAllowTyping  = PicklistAllowTyping;
                dataField.Picklist             = Picklist;

                // Password masking exists only on fields implementing `IMaskableField`; other
                // fields ignore the setting.
                if (dataField is IMaskableField)
                {
                    (dataField as IMaskableField).MaskPasswordChars
                                               = MaskPasswordChars;
                }

                // With `preserveUniqueProperties` true, a `FieldNum64` keeps its own sequence
                // start and step. It also skips the date and list branches, because they are `else
                // if` arms of this test.
                if (dataField is FieldNum64 && !preserveUniqueProperties)
                {
                    (dataField as FieldNum64).IsSequence           = NumberIsSequence;
                    (dataField as FieldNum64).SequenceInitialValue = NumberSequenceInitialValue;
                    (dataField as FieldNum64).SequenceInterval     = NumberSequenceInterval;
                }
                else if (dataField is FieldDate)
                {
                    (dataField as FieldDate).DefaultDateType       = DefaultDateType;

                    // For JobStart and None the stored default is cleared to null. The offsets
                    // below are still written for every date field.
                    FieldDate fieldDate = dataField as FieldDate;

                    if (DefaultDateType == DefaultDateFieldSource.JobStart)
                    {
                        dataField.RawDefaultValue                  = null;
                    }
                    else if (DefaultDateType == DefaultDateFieldSource.None)
                    {
                        dataField.RawDefaultValue                  = null;
                    }

                    // All three offset kinds are copied whatever `DateOffset` says; `FieldDate`
                    // decides which ones apply.
                    fieldDate.OffsetType                           = DateOffset;
                    fieldDate.DateDayAndTimeOffset                 = DateTimeOffset;
                    fieldDate.DateMonthOffset                      = this.DateMonthOffset;
                    fieldDate.DateYearOffset                       = this.DateYearOffset;
                    fieldDate.AddOffSetValueToRecord               = this.AddOffSetValueToRecord;
                }
                else if (dataField is FieldList)
                {
                    (dataField as FieldList).DynamicFieldListInfo  = DataSourceProperties.
                                                                         AssignDynamicListDataSourceProps(
                                                                         dataFieldManager,
                                                                         this.ListDynamicDataSource);
                }

                // This runs after the date branch. A date field whose default source is JobStart
                // or None keeps the null default set above; other fields get RawDefaultValue set
                // to DefaultValue here.
                if (!(dataField is FieldImage) &&
                    !(dataField is FieldDate &&
                      (DefaultDateType == DefaultDateFieldSource.JobStart ||
                       DefaultDateType == DefaultDateFieldSource.None)))
                {
                    // Runs for every field except Image fields and the two date cases above. For
                    // those date cases, the null default set earlier must not be overwritten.
                    dataField.RawDefaultValue                      = DefaultValue;
                }

                //check for duplicate name items from 'Picklist' use of Clone patterns
                for (int tempIndex = 0; tempIndex < dataFieldManager.Count; tempIndex++)
                {
                    // Scans every field in the manager, not only `dataField`. For each field whose
                    // name contains "_Clone", its `DBName` is the name of its master field.
                    ITemplateField tempField = dataFieldManager[tempIndex];
                    if (tempField.Name.Contains("_Clone"))
                    {
                        string tempNameMatch = tempField.DBName;
                        for (int checkIndex = 0; checkIndex < dataFieldManager.Count; checkIndex++)
                        {
                            // Swaps only when the master sits after the clone. For example, a
                            // clone at index 2 whose `DBName` is "First", with "First" at index 5,
                            // ends with "First" at 2 and the clone at 5. A master already earlier
                            // than the clone is left alone.
                            if (string.Equals(dataFieldManager[checkIndex].Name, tempNameMatch) && (tempIndex < checkIndex))
                            {
                                //fix what was built out of order
                                ITemplateField holderMaster = dataFieldManager[checkIndex];
                                ITemplateField holderClone = dataFieldManager[tempIndex];
                                dataFieldManager[tempIndex] = holderMaster;
                                dataFieldManager[checkIndex] = holderClone;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Builds a text template object for this field and makes sure the backing data field
        /// exists and carries these settings. A compound field has no single backing data field, so
        /// it only gets a default value on the text object.
        /// </summary>
        public TemplateObjectText ToTemplateObjectText(DataSourceManager dataSourceManager)
        {
            DataFieldManager dataFieldManager = dataSourceManager.DataFieldManager;
            // Child-bound or new fields use the current name; others use the name captured at
            // load. For example, a loaded field "Name" renamed to "Name2" but not child-bound
            // still binds to "Name".
            string fieldName = (ChildBind || IsNewField) 
                                ? TemplateObjectFieldName : m_originalTemplateObjectFieldName;
            TemplateObjectText textObj = new TemplateObjectText(dataFieldManager,
                                                                fieldName,
                                                                FieldType);
            if (FieldType != DataFieldType.CompoundField)
            {
                // Creates the data field only when missing. An existing field with that name is
                // reused and overwritten by `PopulateDataField`.
                if (!dataSourceManager.DataFieldManager.FieldExists(fieldName))
                {
                    dataSourceManager.CreateDataField(FieldType, false, fieldName, FieldName);
                }
                ITemplateField dataField = dataFieldManager[fieldName];
                // Passes false, so sequence settings are always written from this instance.
                PopulateDataField(dataSourceManager, dataField, false);
               
            }
            else
            { 
                textObj.DefaultValue     = DefaultValue; 
            }

            // Always set to the current name, even when the data field above was looked up under
            // the original name.
            textObj.FieldName        = TemplateObjectFieldName;

            // Font settings are applied only when individual settings are on; otherwise the text
            // object keeps the font it was constructed with. `FontColor` maps to `FillColor`.
            if (UseIndividualFontSettings)
            {
                textObj.FontStyle = FontStyle;
                textObj.FontName  = FontName;
                textObj.FontHeight= FontHeight;
                textObj.FillColor = FontColor;
            }

            return textObj;
        }

        /// <summary>
        /// Takes an undo snapshot of the data fields behind a design object and stores it in
        /// `UndoDataFieldInfo`. A compound object gets a list with one entry per sub-field, in
        /// `FieldList` order. Any other object gets a single instance.
        /// </summary>
        public static void AssignDataFieldPropertiesToDesignObjectDataField(IDesignObjectDataField designDataField)
        {
            if (designDataField is AsDesignObjectCompoundField)
            {
                AsDesignObjectCompoundField compoundField = designDataField as AsDesignObjectCompoundField;
                List<DataFieldProperties> dataFieldList = new List<DataFieldProperties>(compoundField.FieldList.Count);

                foreach (TemplateObjectText field in compoundField.FieldList)
                {
                    // Nested compound sub-fields, and sub-fields without an internal data field,
                    // get a placeholder of type CompoundField. That keeps the list aligned with
                    // `FieldList` and makes `RestoreDataField` skip them.
                    if (field.FieldType != DataFieldType.CompoundField &&
                        field.Field.InternalDataField != null)
                    {
                        // Passes `fieldExistsInCardDatabase` as false, which affects the last flag
                        // given to the `DataSourceProperties` constructor in the snapshot.
                        dataFieldList.Add(DataFieldPropertiesFromDataField(field.Field.InternalDataField, 
                                                                           false));
                    }
                    else
                    {
                        dataFieldList.Add(new DataFieldProperties(field.FieldName, DataFieldType.CompoundField, false));
                    }
                }
                
                compoundField.UndoDataFieldInfo  = dataFieldList;
            }
            else
            {
                //AsDesignObjectCompoundField with FieldType == DataFieldType.CompoundField
                if (designDataField.FieldType != DataFieldType.CompoundField &&
                    designDataField.TemplateDataContainer.Field.InternalDataField != null)
                {
                    // When the object is of compound type or lacks an internal field, no
                    // assignment happens and any earlier `UndoDataFieldInfo` stays in place.
                    designDataField.UndoDataFieldInfo = DataFieldPropertiesFromDataField(designDataField.TemplateDataContainer.Field.InternalDataField,
                                                                                         false);
                }
            }
        }

        /// <summary>
        /// Recreates data fields from a snapshot taken by
        /// `AssignDataFieldPropertiesToDesignObjectDataField`. A compound object restores each
        /// saved entry whose name matches a sub-field. Any other object restores its single saved
        /// instance. A null or mismatched snapshot does nothing.
        /// </summary>
        public static void RestoreDesignObjectDataFields(DataSourceManager dataSourceManager,
                                                         IDesignObjectDataField designDataField)
        {
            if (designDataField is AsDesignObjectCompoundField &&
                designDataField.UndoDataFieldInfo != null &&
                designDataField.UndoDataFieldInfo is List<DataFieldProperties>)
            {
                AsDesignObjectCompoundField compoundField = designDataField as AsDesignObjectCompoundField;
                List<DataFieldProperties> dataFieldList = compoundField.UndoDataFieldInfo as List<DataFieldProperties>;

                foreach (DataFieldProperties fieldProps in dataFieldList)
                {
                    // Matching is by template field name, and each saved entry is restored once
                    // for every sub-field carrying that name, using that sub-field's type.
                    foreach (TemplateObjectText field in compoundField.FieldList)
                    {
                        if (field.FieldName.Equals(fieldProps.TemplateObjectFieldName))
                        {
                            fieldProps.RestoreDataField(field.FieldType, dataSourceManager);
                        }
                    }
                }
            }
            else if (designDataField.UndoDataFieldInfo != null &&
                     designDataField.UndoDataFieldInfo is DataFieldProperties)
            {
                (designDataField.UndoDataFieldInfo as DataFieldProperties).
                    RestoreDataField(designDataField.FieldType, dataSourceManager);
            }
        }

        /// <summary>
        /// Recreates one data field from these settings. Non-system names must not exist yet, or an
        /// exception is thrown. Matching system names are recreated only when their existing
        /// database name contains an underscore. Compound types and other system names do nothing.
        /// </summary>
        public void RestoreDataField(DataFieldType fieldType, DataSourceManager dataSourceManager)
        {
            if (fieldType != DataFieldType.CompoundField)
            {
                if (!Global.SystemFields.Contains(this.TemplateObjectFieldName))
                {
                    // Refuses to overwrite: the field must have been removed before this restore
                    // runs.
                    if (dataSourceManager.DataFieldManager.FieldExists(this.TemplateObjectFieldName))
                        throw new Exception(string.Format("Data field {0} already exists in the DataFieldManager.  Unable to add object.",
                                                          this.TemplateObjectFieldName));
                    // `CreateDataField` returns the name it actually used. That returned name, not
                    // `TemplateObjectFieldName`, is checked and populated.
                    string fieldName = dataSourceManager.CreateDataField(fieldType, false,
                                                                         TemplateObjectFieldName, FieldName);

                    if (!dataSourceManager.DataFieldManager.FieldExists(fieldName))
                        throw new Exception(string.Format("Error creating Data Field {0}.  Unable to add object.",
                                                          fieldName));

                    ITemplateField dataField = dataSourceManager.DataFieldManager[fieldName];
                    PopulateDataField(dataSourceManager, dataField, false);
                }

                else if (dataSourceManager.DataFieldManager.FieldExists(this.TemplateObjectFieldName) &&
                         dataSourceManager.DataFieldManager[this.TemplateObjectFieldName].DBName.Contains("_"))
                {//may be getting use of SystemField not set for System, so set it correctly when name seems to match Sys Name + _ (not a _Clone)
                    // Reached for a system field name whose existing `DBName` contains "_", for
                    // example a system name plus a suffix. It is recreated and populated like a
                    // normal field.
                    string fieldName = dataSourceManager.CreateDataField(fieldType, false,
                                                                         TemplateObjectFieldName, FieldName);

                    if (!dataSourceManager.DataFieldManager.FieldExists(fieldName))
                        throw new Exception(string.Format("Error creating Data Field {0}.  Unable to add object.",
                                                          fieldName));

                    ITemplateField dataField = dataSourceManager.DataFieldManager[fieldName];
                    PopulateDataField(dataSourceManager, dataField, false);
                    // Sets a process-wide static flag that other code reads; nothing here clears
                    // it again.
                    ELBETO.AsureID.Common.Global.systemFieldsTemplateSpecialCase = true;
                }
            }
        }

        /// <summary>
        /// Convenience overload that uses the data field's own name as the template field name.
        /// </summary>
        public static DataFieldProperties DataFieldPropertiesFromDataField(ITemplateField dataField, bool fieldExistsInCardDatabase)
        {
            return DataFieldPropertiesFromDataField(dataField, fieldExistsInCardDatabase, dataField.Name);
        }

        /// <summary>
        /// Reads a data field's settings into a new instance. The instance is marked not new, so
        /// its original name equals `templateFieldName`. Type-specific settings are read only for
        /// Num64, Date and List fields; the others keep the class defaults.
        /// </summary>
        public static DataFieldProperties DataFieldPropertiesFromDataField(ITemplateField dataField, 
                                                                           bool fieldExistsInCardDatabase, 
                                                                           string templateFieldName)
        {
            DataFieldProperties dataFieldProps = new DataFieldProperties(templateFieldName, dataField.FieldType, false);
            dataFieldProps.FieldExistsInCardDatabase = fieldExistsInCardDatabase;

            // Folder sources describe images in a directory, so they are keyed by path, image
            // field, key field and image format rather than table and column.
            if (dataField.DataSource.ProviderType == CardData.DataSource.ProviderTypeEnum.Folder)
            {
                dataFieldProps.DataSourceProps = new DataSourceProperties(dataField.DataSource.FolderPath,
                                                                          dataField.DataSource.FolderImageFieldName,
                                                                          dataField.DataSource.FolderKeyFieldName,
                                                                          dataField.DataSource.FolderImageFormat,
                                                                          false);
            }
            else
            {
                // The last argument is true only when the field is neither child-bound nor
                // master-bound nor in the card database. For example, false, false and false give
                // true, while any one of them true gives false.
                dataFieldProps.DataSourceProps      = new DataSourceProperties(dataField.DataSource.DataSourceName,
                                                                               dataField.TableName,
                                                                               dataField.DBName,
                                                                               DataSourceProperties.GetSupportedDbTypesForFieldType(dataField.FieldType),
                                                                               !(dataField.ChildBind || 
                                                                                 dataField.MasterBind || 
                                                                                 fieldExistsInCardDatabase));
            }

            dataFieldProps.DataPrefixSuffixProps = new DataPrefixSuffixProperties(dataField.UsePrefix,
                                                                                  dataField.Prefix,
                                                                                  dataField.UseSuffix,
                                                                                  dataField.Suffix,
                                                                                  dataField.UseUnusedSpaceChar,
                                                                                  dataField.UnusedSpaceChar,
                                                                                  dataField.ForcedCase,
                                                                                  dataField.UseUnusedTrailingChar,
                                                                                  dataField.UnusedTrailingChar);
            dataFieldProps.IsKeyField           = dataField.IsKeyField;
            dataFieldProps.IsUnique             = dataField.IsUnique;
            dataFieldProps.IsReadOnlyField      = dataField.IsReadOnlyField;
            dataFieldProps.IsMandatory          = dataField.IsMandatory;

            dataFieldProps.ChildBind            = dataField.ChildBind;
            dataFieldProps.MasterBind           = dataField.MasterBind;

            dataFieldProps.Format               = dataField.Format;
            dataFieldProps.FormatType           = dataField.FormatType;
            dataFieldProps.MaxChars             = dataField.MaxChars;
            dataFieldProps.MinChars             = dataField.MinChars;

            dataFieldProps.DefaultValue         = dataField.RawDefaultValue;
            dataFieldProps.UsePicklist          = dataField.UsePicklist;
            dataFieldProps.PicklistAllowNulls   = dataField.PicklistAllowNullValue;
            dataFieldProps.PicklistAllowTyping  = dataField.PicklistAllowTyping;
            // Reads the picklist through `GetPicklist(false)` rather than the `Picklist` property
            // that `PopulateDataField` writes to.
            dataFieldProps.Picklist             = dataField.GetPicklist(false);

            if (dataField is IMaskableField)
            {
                dataFieldProps.MaskPasswordChars = (dataField as IMaskableField).MaskPasswordChars;
            }

            if (dataField is FieldNum64)
            {
                FieldNum64 fieldNum               = dataField as FieldNum64;

                dataFieldProps.NumberIsSequence           = fieldNum.IsSequence;
                dataFieldProps.NumberSequenceInitialValue = fieldNum.SequenceInitialValue;
                dataFieldProps.NumberSequenceInterval     = fieldNum.SequenceInterval;
            }
            else if (dataField is FieldDate)
            {
                FieldDate fieldDate = dataField as FieldDate;

                dataFieldProps.DefaultDateType            = fieldDate.DefaultDateType;
                dataFieldProps.DateOffset                 = fieldDate.OffsetType;
                dataFieldProps.DateTimeOffset             = fieldDate.DateDayAndTimeOffset;
                dataFieldProps.DateMonthOffset            = fieldDate.DateMonthOffset;
                dataFieldProps.DateYearOffset             = fieldDate.DateYearOffset;
                dataFieldProps.AddOffSetValueToRecord     = fieldDate.AddOffSetValueToRecord;
            }
            else if (dataField is FieldList)
            {
                FieldList fieldList                 = dataField as FieldList;

                // Copies the dynamic list source into a new `DataSourceProperties` that names both
                // a key field and a display field, limited to the list-supported DB types.
                dataFieldProps.ListDynamicDataSource = new DataSourceProperties(fieldList.DynamicFieldListInfo.DataSourceName,
                                                                                fieldList.DynamicFieldListInfo.TableName,
                                                                                fieldList.DynamicFieldListInfo.KeyFieldName,
                                                                                fieldList.DynamicFieldListInfo.DisplayFieldName,
                                                                                FieldList.SupportedDBTypes,
                                                                                true);
            }

            return dataFieldProps;
        }

        /// <summary>
        /// Shorthand that treats the field as present in the card database list and ignores the
        /// text object's font.
        /// </summary>
        public static DataFieldProperties FromTemplateObjectText(DataFieldManager dataFieldManager, TemplateObjectText textObj)
        {
            return FromTemplateObjectText(dataFieldManager, textObj, true, false);
        }

        public static DataFieldProperties FromTemplateObjectText(DataFieldManager dataFieldManager, TemplateObjectText textObj, 
                                                                 bool   fieldExistsInCardDBList,
                                                                 bool   useIndividualFontSettings)
        {
            DataFieldProperties dataFieldProps = FromTemplateDataContainer
                                                     (dataFieldManager, textObj, fieldExistsInCardDBList);
            // Overwrites the default read from the data field, so the text object's default value
            // takes precedence.
            dataFieldProps.DefaultValue        = textObj.DefaultValue;

            // Copies the text object's font and turns individual font settings on. `FillColor`
            // becomes `FontColor`, the reverse of the mapping in `ToTemplateObjectText`.
            if (useIndividualFontSettings)
            {
                dataFieldProps.UseIndividualFontSettings = true;
                dataFieldProps.FontStyle                 = textObj.FontStyle;
                dataFieldProps.FontName                  = textObj.FontName;
                dataFieldProps.FontHeight                = textObj.FontHeight;
                dataFieldProps.FontColor                 = textObj.FillColor;
            }

            return dataFieldProps;
        }

        public static DataFieldProperties FromTemplateDataContainer(DataFieldManager dataFieldManager,
                                                                    ITemplateDataContainer templateDataObj,
                                                                    bool fieldExistsInCardDBList)
        {
            // The null check below relies on this lookup returning null for an unknown name; in
            // that case a bare instance with only name and type is returned.
            ITemplateField      dataField = dataFieldManager[templateDataObj.FieldName];

            if (dataField != null)
            {
                return DataFieldPropertiesFromDataField(dataField, fieldExistsInCardDBList);
            }
            else
            {
                return new DataFieldProperties(templateDataObj.FieldName, templateDataObj.FieldType, false); 
            }
        }

        /// <summary>
        /// Returns true only when the field has a data entry data source and the card database has
        /// a column named after its `DBName`. A null field, a missing or other data source, and any
        /// exception during the check all give false.
        /// </summary>
        public static bool DoesFieldExistInCardDatabase(CardDatabase cardDatabase, ITemplateField dataField)
        {
            try
            {
                if (dataField != null &&
                    dataField.DataSource != null &&
                    dataField.DataSource.IsDataEntryDataSource)
                {
                    return cardDatabase.CardRecordColumnExists(dataField.DBName);
                }
            }
            catch 
            {
            }

            return false;
        }

        #endregion
    }
}
