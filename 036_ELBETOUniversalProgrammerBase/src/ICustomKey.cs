namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A customer key known by its label and OID; the key itself stays on the encoder.
    /// </summary>
    public interface ICustomKey
    {
        bool IsNew { get; }
        bool KeyLoaded { get; set; }
        string EncryptedKey { get; set; }
        string EngineID { get; set; }
        string Label { get; set; }
        string OID { get; set; }
        int KeyLength { get; set; }

        void Save();
        void Delete();
    }
}
