namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// One storage back end of the encoder data: each area (keys, work orders, SAM logins, reader
    /// configurations, encoder configurations, work-order tables, formats) has its own manager.
    /// </summary>
    public interface IDataManager
    {
        IKeyManager KeyManager { get; }
        IWorkOrderManager WorkOrderManager { get; }
        ISamAuthManager SamAuthManager { get; }
        IReaderConfigSetupManager ReaderConfigSetupMan { get; }
        IReaderConfigDataManager ReaderConfigDataMan { get; }
        IEncoderConfigDataManager EncoderConfigDataMan { get; }
        IDynamicWorkOrderDataManager DynamicWorkOrderDataMan { get; }
        IFormatStore FormatManager { get; }

        /// <summary>
        /// The primary user's password in its obfuscated (key) form; keys the local key store.
        /// </summary>
        byte[] PrimaryUserObfuscatedPassword { get; }

        /// <summary>
        /// The PIN of this machine; 0 means none has been entered yet.
        /// </summary>
        int LocalMachinePIN { get; set; }
    }
}
