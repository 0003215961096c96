namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// An image object bound to the card holder's photo; the serializer keeps it under its own name.
    /// </summary>
    public class TemplateObjectPhoto : TemplateObjectImage
    {
        public TemplateObjectPhoto()
        {
            m_FieldType = DataField.DataFieldType.Photo;
        }
    }
}
