using System.Xml.Serialization;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The keys a technology plug-in's instruction uses; serialised with the instruction.
    /// </summary>
    public interface IKeySet : IXmlSerializable, ICrossAppDomainXmlSerializable
    {
    }
}
