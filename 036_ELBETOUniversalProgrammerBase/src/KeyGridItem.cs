using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// One row of a key set being made: the key type and the OID of the key chosen for it.
    /// </summary>
    [Serializable]
    public class KeyGridItem
    {
        public string KeyTypeValue { get; set; }
        public string KeyOID { get; set; }
    }
}
