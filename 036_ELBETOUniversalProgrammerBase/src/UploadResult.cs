namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// This needs to be kept in sync across VAS, EMS and legacy encoder DLL.
    /// </summary>
    public enum UploadResult
    {
        /// <summary>
        /// Keep these numbers fixed and append new results after Error instead of renumbering.
        /// </summary>
        Success = 0,
        CounterStoredInDB = 1,
        CounterAlreadyUploaded = 2,
        MissingEncoderID = 3,
        EncoderIdMismatch = 4,
        KeyRevocationError = 5,
        Error = 6,
        AlreadyLoadedRevokedKeys = 7,
        CertificateUploadFailure = 8,
        CounterAlreadyLoaded = CounterAlreadyUploaded,
        CreditStoredForLaterUse = CounterStoredInDB
    }
}
