/*
 * A list of template objects typed by their common serializable base, which is how XML reading
 * resolves each element to its concrete type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	public class TemplateObjectCollection : List<SerializableObject>
    {
    }
}
