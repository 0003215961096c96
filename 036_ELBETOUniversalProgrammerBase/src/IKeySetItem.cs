using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// One key entry in a named key set for an engine, referring to its key by KeyOID.
    /// </summary>
    public interface IKeySetItem
    {
        /// <summary>
        /// Save the current instance of the KeySetItem to the persistent database.
        /// </summary>
        void Save();

        bool IsNew { get; }

        string EngineID { get; set; }
        string KeySetName { get; set; }
        string KeySetTypeName { get; set; }
        string KeyTypeValue { get; set; }

        String KeyOID { get; set; }
    }
}
