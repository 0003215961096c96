using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Interface for working with ITemplateField instances.
    /// Takes a generic T paramets which represents the type of the field.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ITypedTemplateField<T>
    {
        /// <summary>
        /// Typed counterpart of GetRawValue and SetRawValue; T is the field's value type.
        /// </summary>
        T GetTypedValue(DataFieldManager dataFieldManager);
        void SetTypedValue(DataFieldManager dataFieldManager, T typedVal);

        /// <summary>
        /// Default value in typed form, mirroring RawDefaultValue.
        /// </summary>
        T TypedDefaultValue
        {
            get;
            set;
        }
    }
}
