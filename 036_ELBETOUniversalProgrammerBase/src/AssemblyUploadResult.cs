namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Result of uploading plug-in assemblies to the SAM.
    /// </summary>
    public enum AssemblyUploadResult
    {
        Success = 0,
        OutOfMemory = 1,
        Error = 2,
        Succeeded = Success,
        InsufficientMemoryError = OutOfMemory,
        OtherError = Error
    }
}
