/*
 * Lists capture outcomes; CaptureCompleted and IMAGE_CAPT_SUCCESS are aliases equal to Success.
 */
namespace ELBETO.ImageCapture
{
    public enum CaptureResult
    {
        Success = 0,
        UserCancelled = 1,
        Failure = 2,
        Pending = 3,
        CaptureCompleted = Success,
        IMAGE_CAPT_SUCCESS = Success
    }
}
