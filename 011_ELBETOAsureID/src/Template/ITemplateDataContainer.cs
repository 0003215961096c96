/*
 * Declares a named object that holds a data field: mandatory and binding flags, the wrapped field
 * and its inner template field, a field type with its change event, the data field manager, draw
 * text per card mode, field-name lookup and reset, and cloning.
 */
using System;


using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Represents a template data container in the AsureID application.
    /// </summary>
    public interface ITemplateDataContainer : INamedObject
    {
        bool Mandatory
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

        bool IsLiveLinkField
        {
            get;
        }

        bool SupportsCloning
        {
            get;
        }

        TemplateDataFieldWrapper Field
        {
            get;
            set;
        }

        ITemplateField InternalDataField
        {
            get;
        }

        /// <summary>
        /// Settable here, whereas ITemplateField.FieldType has only a getter.
        /// </summary>
        DataFieldType FieldType
        {
            get;
            set;
        }

        DataFieldManager DataFieldManager
        {
            get;
            set;
        }

        string GetDrawString(CardMode displayMode);

        event EventHandler<ObjectChangedEventArgs<DataFieldType>> FieldTypeChanged;

        event EventHandler VisibilityChanged;

        bool ContainsField(string fieldName);

        void ResetFieldName();

        ITemplateDataContainer CreateClone();

    }
}
