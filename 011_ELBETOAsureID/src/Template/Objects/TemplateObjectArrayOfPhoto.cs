namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// An image object bound to a photo field; the serializer keeps it under its own name.
    /// </summary>
    public class TemplateObjectArrayOfPhoto : TemplateObjectImage
    {
        public TemplateObjectArrayOfPhoto()
        {
            m_FieldType = DataField.DataFieldType.Photo;
        }
    }
}
