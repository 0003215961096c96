/*
 * Outcome of a SAM unlock prompt.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public enum UnlockSamResult
    {
        Success = 0,
        Cancelled = 1,
        Manual = 2
    }
}
