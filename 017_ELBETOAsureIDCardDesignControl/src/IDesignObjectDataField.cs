/*
 * Contract for design objects that carry a data field. It exposes the field's manager, container
 * and template field, and lets callers read and change the field type. FieldTypeChanged fires so
 * listeners can follow type changes.
 */
using System;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface is implemented by objects that contain a DataField.
    /// </summary>
    public interface IDesignObjectDataField : INamedObject
    {
        DataFieldManager DataFieldManager { get; }
        ITemplateDataContainer TemplateDataContainer { get; }
        DataField.DataFieldType FieldType
        {
            get;
            set;
        }
        ITemplateField InternalDataField
        {
            get;
        }
        bool UsesTemplateBindDataSource
        {
            get;
        }
        /// <summary>
        /// Typed as object, so callers must know the implementer's concrete type to read its
        /// contents.
        /// </summary>
        object UndoDataFieldInfo
        {
            get;
            set;
        }
        event EventHandler<ObjectChangedEventArgs<DataField.DataFieldType>> FieldTypeChanged;
    }
}
