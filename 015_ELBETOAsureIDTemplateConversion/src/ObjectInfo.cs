/*
 * Base class that holds a data size for derived serialization objects. GetSize returns sizeOfData,
 * and only derived classes can set it.
 */
namespace ELBETO.AsureID.TemplateConversion
{
    /// <summary>
    /// ObjectInfo is a way for us to get back to the original size used by the wang serialized version of our data.
    /// Base class for all our file serialization objects.
    /// </summary>
    public class ObjectInfo
    {
        protected int sizeOfData;

        public int GetSize()
        {
            return sizeOfData;
        }
    }
}
