using System.IO;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.Objects
{
    public partial class TemplateIseTechnology
    {
        /// <summary>
        /// A copy made through the technology's own XML form, so only what a template stores is
        /// copied.
        /// </summary>
        public object Clone()
        {
            XmlSerializer xs = new XmlSerializer(typeof(TemplateIseTechnology));
            using (MemoryStream ms = new MemoryStream())
            {
                xs.Serialize(ms, this);
                ms.Position = 0;
                return xs.Deserialize(ms);
            }
        }

        /// <summary>
        /// Drops the work order opened for encoding and stops any encoding still running.
        /// </summary>
        public void Dispose(ICard card, bool disposeDataField)
        {
            _cancelEncoding = true;
            _workOrder = null;
        }
    }
}
