using System;
using System.Collections.Generic;

namespace ELBETO.AsureID.SDK
{
    /// <summary>
    /// Represents a data field with an AsureID template.
    /// </summary>
    public class DataField
    {
        /// <summary>
        /// Gets the type of the data field.
        /// </summary>
        public ELBETO.AsureID.Template.DataField.DataFieldType FieldType { get; private set; }

        private ELBETO.AsureID.Template.DataField.ITemplateField TemplateDataField { get; set; }

        /// <summary>
        /// Gets or sets the value of the data field.
        /// </summary>
        public Object Value { get; set; }

        /// <summary>
        /// Gets the default value of the data field.
        /// </summary>
        public Object DefaultValue
        {
            // This reads the live template field, so it reflects later changes to the template and
            // not the value set at construction.
            get { return TemplateDataField.RawDefaultValue; }
        }

        /// <summary>
        /// Gets the name of the data field.
        /// </summary>
        public string Name
        {
            get { return TemplateDataField.Name; }
        }

        /// <summary>
        /// Gets the DB name of the data field.
        /// </summary>
        public string DbName => TemplateDataField.DBName;

        /// <summary>
        /// Gets the type of the data field.
        /// </summary>
        public Type Type
        {
            get { return TemplateDataField.KeyType; }
        }

        /// <summary>
        /// Gets or sets the print format of the data field.
        /// </summary>
        public string Format
        {
            get { return TemplateDataField.Format; }
            // This and the other setters change the shared template field, so every card and
            // DataField built from the same template sees the change.
            set { TemplateDataField.Format = value; }
        }

        /// <summary>
        /// Gets indication whether the data field is an internal field.
        /// </summary>
        public bool IsInternal
        {
            get { return TemplateDataField.IsInternal; }
        }

        /// <summary>
        /// Gets indication whether the data field is the Cards database key field.
        /// </summary>
        public bool IsKeyField
        {
            get { return TemplateDataField.IsKeyField; }
        }

        /// <summary>
        /// Gets indication whether the data field must contain a unique value.
        /// </summary>
        public bool IsUnique
        {
            get { return TemplateDataField.IsUnique; }
            set { TemplateDataField.IsUnique = value; }
        }

        /// <summary>
        /// Gets indication whether the data field is read only.
        /// </summary>
        public bool IsReadOnlyField
        {
            get { return TemplateDataField.IsReadOnlyField; }
            set { TemplateDataField.IsReadOnlyField = value; }
        }

        /// <summary>
        /// Gets indication whether the data field is mandatory (cannot be empty).
        /// </summary>
        public bool IsMandatory
        {
            get { return TemplateDataField.IsMandatory; }
            set { TemplateDataField.IsMandatory = value; }
        }

        /// <summary>
        /// Gets indication whether the data field supports the use of an picklist.
        /// </summary>
        public virtual bool SupportsPicklist
        {
            get { return TemplateDataField.SupportsPicklist; }
        }

        /// <summary>
        /// Gets or sets the use of the picklist. Call <see cref="SupportsPicklist"/> prior to use this property.
        /// </summary>
        public virtual bool UsePicklist
        {
            get { return TemplateDataField.UsePicklist; }
            set { TemplateDataField.UsePicklist = value; }
        }

        /// <summary>
        /// Gets the picklist values collection. Call <see cref="SupportsPicklist"/> prior to use this property.
        /// </summary>
        public virtual List<string> Picklist
        {
            get { return TemplateDataField.Picklist; }
        }

        /// <summary>
        /// Gets or sets whether null values are allowed in the picklist. Call <see cref="SupportsPicklist"/> prior to use this property.
        /// </summary>
        public virtual bool PicklistAllowNullValue
        {
            get { return TemplateDataField.PicklistAllowNullValue; }
            set { TemplateDataField.PicklistAllowNullValue = value; }
        }

        /// <summary>
        /// Gets or sets indication whether it is allowed to type in using the keyboard in a combo box control. Call <see cref="SupportsPicklist"/> prior to use this property.
        /// </summary>
        public virtual bool PicklistAllowTyping
        {
            get { return TemplateDataField.PicklistAllowTyping; }
            set { TemplateDataField.PicklistAllowTyping = value; }
        }

        /// <summary>
        /// Gets indication whether the field contains a properly-filled ChildBind rule.
        /// </summary>
        public virtual bool ChildBind
        {
            get { return TemplateDataField.ChildBind; }
        }

        /// <summary>
        /// Gets indication whether the field contains a properly-filled MasterBind rule.
        /// </summary>
        public virtual bool MasterBind
        {
            get { return TemplateDataField.MasterBind; }
        }

        /// <summary>
        /// Gets or sets the Prefix portion of the custom barcode.
        /// Setting to an empty string disables usage of the Prefix portion when doing acutal macro-replacement.
        /// </summary>
        public string Prefix
        {
            get { return TemplateDataField.Prefix; }
            set { TemplateDataField.Prefix = value; }
        }

        /// <summary>
        /// Gets or sets whether to use the Suffix.
        /// </summary>
        public bool UseSuffix
        {
            get { return TemplateDataField.UseSuffix; }
            set { TemplateDataField.UseSuffix = value; }
        }
        /// <summary>
        /// Gets or sets the Suffix portion of the custom barcode.
        /// </summary>
        public string Suffix
        {
            get { return TemplateDataField.Suffix; }
            set { TemplateDataField.Suffix = value; }
        }

        /// <summary>
        /// Gets or sets whether to use an unused pad character at the beginning or end of the template field value.
        /// This setting makes use of the UnusedSpaceChar setting.
        /// </summary>
        public bool UseUnusedSpaceChar
        {
            get { return TemplateDataField.UseUnusedSpaceChar; }
            set { TemplateDataField.UseUnusedSpaceChar = value; }
        }

        /// <summary>
        /// Gets or sets pad character to use at the beginning or end of the template field value when <see cref="UseUnusedSpaceChar"/> is set to true.
        /// </summary>
        public char UnusedSpaceChar
        {
            get { return TemplateDataField.UnusedSpaceChar; }
            set { TemplateDataField.UnusedSpaceChar = value; }
        }

        /// <summary>
        /// Gets or sets whether to make use of the prefix and suffix from the template field properties.
        /// When set to false, the values from the template card data fields will still contain the original
        /// unmodified text.
        /// </summary>
        public bool UsePrefix
        {
            get { return TemplateDataField.UsePrefix; }
            set { TemplateDataField.UsePrefix = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of characters allowed for input.
        /// </summary>
        /// <remarks>Reducing the Maximum character allowance won't clip-off preexisting initial values in an existing data record file.
        /// This feature is intended to decrease the chances of input overflow.
        /// Supported fields: Character, Number, Date, SerialNumber, Barcode, CustomBarcode, RawBarcodeData, Barcode2D, Custom2D
        /// </remarks>
        public virtual int MaxChars
        {
            get { return TemplateDataField.MaxChars; }
            set { TemplateDataField.MaxChars = value; }        
        }

        /// <summary>
        /// Gets or sets the minimum number of characters allowed for input.
        /// </summary>
        /// <remarks>Specifying the Minimum character allowed serves to produce a warning in situation where the number of characters doesn't
        /// meet the minimum requirement. The field value can still be committed regardless of this feature.
        /// Supported fields: Character, Number, Date, SerialNumber, Barcode, CustomBarcode, RawBarcodeData, Barcode2D, Custom2D
        /// </remarks>
        public virtual int MinChars
        {
            get { return TemplateDataField.MinChars; }
            set { TemplateDataField.MinChars = value; }        
        }

        /// <summary>
        /// Gets or sets the case portion from the custom barcode.
        /// </summary>
        public ELBETO.AsureID.Template.DataField.ForcedCharacterCase ForcedCase
        {
            get { return TemplateDataField.ForcedCase; }
            set { TemplateDataField.ForcedCase = value; }
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="DataField"/> object.
        /// </summary>
        /// <param name="templateDataField">The template data field to wrap.</param>
        /// <param name="fieldType">The type of the data field.</param>
        public DataField(ELBETO.AsureID.Template.DataField.ITemplateField templateDataField, ELBETO.AsureID.Template.DataField.DataFieldType fieldType)
        {
            TemplateDataField = templateDataField;
            FieldType = fieldType;

            // Each new field starts with the template default; Value is then separate from the
            // template, unlike the properties that pass through.
            Value = templateDataField.RawDefaultValue;
        }
    }
}
