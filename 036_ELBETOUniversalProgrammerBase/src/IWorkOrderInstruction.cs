/*
 * Describes a single step of a work order that one technology plug-in owns through PluginID. It
 * can be written to XML, also across app domains, and it holds the instruction, credential and
 * data types, the format, custom data, key set, memory map, PIN values and data buffers. A host
 * reads the referenced keys and format, checks key references, and runs the step through Execute,
 * handing it the encoder information each time.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ELBETO.PACSFormat;

namespace ELBETO.UniversalProgrammer.Base
{
    public interface IWorkOrderInstruction : IXmlSerializable, ICrossAppDomainXmlSerializable
    {
        uint InstructionID { get; set; }

        uint PluginID { get; }

        WorkInstructionType InstructionType { get; set; }

        CredentialType CredentialType { get; set; }

        DataType DataType { get; set; }

        bool AllowOverwriteExistingData { get; set; }

        bool SetSentinelBitAfterCustomerCode { get; set; }

        string Description { get; }

        Format FormatInfo { get; set; }

        CustomDataInfo CustomInfo { get; set; }

        IKeySet KeySet { get; set; }

        IMemoryMapConfig MemoryMapConfig { get; set; }

        string DefaultPIN { get; set; }

        string PIN { get; set; }

        bool SupportsPINEntry { get; set; }

        byte[] Data { get; set; }

        bool[] GeneratedPacsData { get; set; }

        byte[] CardSerialNumber { get; }

        string SecureChannelKey { get; set; }

        bool ReadCSNOnly { get; set; }

        Version GetAppletVersion(string readerName);

        /// <summary>
        /// Returns the total size of memory usage regardless of the data map type. 
        /// </summary>
        uint GetCustomFileSize();

        /// <summary>
        /// The key set names come back through the out parameter, next to the returned key info
        /// list.
        /// </summary>
        IList<string> GetReferencedKeyInfo(WorkOrderExecuteInfo executeInfo, out IList<string> referencedKeySetNames);

        string GetReferencedFormat();

        /// <summary>
        /// The OIDs to test are passed in as a collection.
        /// </summary>
        bool ContainsKeyReference(WorkOrderExecuteInfo executeInfo, ICollection<string> keyOidsToDelete);

        /// <summary>
        /// Success comes back as the bool result. A message comes back through errorMsg.
        /// </summary>
        bool Execute(WorkOrderExecuteInfo encoderInfo, out string errorMsg);

    }
}
