/*
 * Image field subtype that inherits all parsing and conversion unchanged.
 */
namespace ELBETO.AsureID.TemplateConversion
{
    public class AFieldDocumentData : AFieldImageInfo
    {
    }
}
