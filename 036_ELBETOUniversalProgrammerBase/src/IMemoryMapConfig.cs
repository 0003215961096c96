using System.Xml.Serialization;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// IMemoryMapConfig - Defines the interface for any class that is capable of
    /// serializing itself to XML, as well as expose some additional properties 
    /// that describe memory map (e.g. how much memory will be written, what is 
    /// the minimum write unit size.)
    /// </summary>
    public interface IMemoryMapConfig : IXmlSerializable, ICrossAppDomainXmlSerializable
    {
        /// <summary>
        /// Returns the total size of memory usage regardless of the data map type. 
        /// </summary>
        uint GetCustomFileSize();

        /// <summary>
        /// Returns the block size for operation (the minimum chunk of data that may be written at one time).
        /// </summary>
        uint GetBlockSize();
    }
}
