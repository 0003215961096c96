namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// An image object bound to the card holder's signature; the serializer keeps it under its own name.
    /// </summary>
    public class TemplateObjectSignature : TemplateObjectImage
    {
        public TemplateObjectSignature()
        {
            m_FieldType = DataField.DataFieldType.Signature;
        }
    }
}
